/// <summary>
/// Four arrow kinds for tutorial hints: B, T, BL and BR.
/// </summary>
public enum TutorialArrowType { B, T, BL, BR }
