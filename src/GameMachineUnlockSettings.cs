/*
 * Serializable pairing of a game name with a sprites flag.
 */
using System;

[Serializable]
public class GameMachineUnlockSettings
{
    public GlobalGameNames.GameNames gameName;
    public bool useSprites;
}
