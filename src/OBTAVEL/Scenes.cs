namespace OBTAVEL
{
    /// <summary>
    /// Scenes in the build. A member's name is the scene's name: SceneLoader loads scenes by it and
    /// parses the active scene's name back into it.
    /// </summary>
    public enum Scenes
    {
        None,
        Logo,
        OBTAVEL_Splash,
        Push,
        RateMeScene,
        MainMenu,
        main,
        Biscuit,
        BiscuitOven,
        BiscuitDecoration,
        IceCream,
        Ekler,
        Jam,
        JamStove,
        JamInBank,
        level1,
        stolblin,
        level2,
        stolkeks,
        level3,
        stoltort,
        level4,
        Eating
    }
}
