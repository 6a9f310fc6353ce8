/*
 * A turret type enum plus serialisable turret data holding its buy cost.
 */
using System;

public class Turret {
	public enum Type { A01_1 }
}

[Serializable]
public class TurretData {
	public Turret.Type type;
	public TurretChars chars = new TurretChars();
}

[Serializable]
public class TurretChars {
	public int buyCost;
}
