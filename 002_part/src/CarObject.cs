using System;

/// <summary> An entry of the main menu's car list. </summary>
[Serializable]
public class CarObject
{
}
