/// <summary>
/// Enums for colour channel, fog type, detail level and editor menu choices of the relief terrain
/// setup, numbered from zero.
/// </summary>
public enum RTPColorChannels {
	R,
	G,
	B,
	A
}

public enum RTPFogType {
	Exponential,
	Exp2,
	Linear,
	None
}

/// <summary>
/// Ordered from the three POM variants through PM to SIMPLE.
/// </summary>
public enum RTPLodLevel {
	POM_SoftShadows,
	POM_HardShadows,
	POM_NoShadows,
	PM,
	SIMPLE
}

public enum ReliefTerrainControlTexturesItems {
	Compose,
	Acquire,
	Controlmaps
}

public enum ReliefTerrainDerivedTexturesItems {
	Atlasing,
	Heightmaps,
	Bumpmaps,
	Globalnormal
}

public enum ReliefTerrainMenuItems {
	Details,
	Control,
	CombinedTextures,
	GeneralSettings
}

public enum ReliefTerrainSettingsItems {
	MainSettings,
	UVblend,
	GlobalColor,
	GlobalNormal,
	Superdetail,
	POMSettings,
	VerticalTex,
	Snow,
	Water,
	Reflections
}

public enum TerrainShaderLod {
	POM,
	PM,
	SIMPLE,
	CLASSIC
}
