using System;

namespace Ion.Framework
{
	/// <summary>
	/// Input cfg level select.
	/// </summary>
	[Flags]
	public enum InputCfgLevelSelect : uint
	{
		/// <summary>
		/// One bit per level: Open 1, 1V8 2, 3V3 4, 5V 8. As a Flags enum, levels can be combined.
		/// </summary>
		LevelIdOpen = 1 << 0,
		LevelId1V8 = 1 << 1,
		LevelId3V3 = 1 << 2,
		LevelId5V = 1 << 3,

		// Names the services use for the same levels.
		LEVEL_OPEN = LevelIdOpen,
		LEVEL_1_8V = LevelId1V8,
		LEVEL_3_3V = LevelId3V3,
		LEVEL_5V = LevelId5V,
	}
}
