using System;

/// <summary> The mission check under the name the later track versions use. </summary>
[Serializable]
public class LevelLogicV3 : LevelLogic
{
}
