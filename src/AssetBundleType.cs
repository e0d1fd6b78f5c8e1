/*
 * Asset bundle kinds coded 0 to 10, with None at 0.
 */
using System;

public enum AssetBundleType
{
    None = 0,
    ConfigData = 1,
    Scene = 2,
    Sound = 3,
    Hero = 4,
    Monster = 5,
    Action = 6,
    Effect = 7,
    Texture = 8,
    UI = 9,
    Sprite = 10
}
