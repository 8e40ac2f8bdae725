using System;

/// <summary>Marks a static method of Scenes as the builder of the scene with that name.</summary>
[AttributeUsage(AttributeTargets.Method)]
public class SceneAttribute : Attribute
{
    public readonly string Name;
    public SceneAttribute(string name) { Name = name; }
}

/// <summary>
/// The scenes the game loads by name. Each builder creates its scene's GameObjects and sets the
/// inspector fields the code reads; the engine then sends Awake/OnEnable, and Start before the first
/// Update. The builders of the other scenes sit in the other files of this folder.
/// </summary>
public static partial class Scenes
{
    /// <summary>The main scene: app shell, dining room, tray, kitchen, then the links between them.</summary>
    [Scene("UI")]
    static void UI()
    {
        UiManagers();
        UiGui();
        UiDining();
        UiTray();
        UiKitchen();
        UiLinkShell();
        UiLinkTray();
        UiLinkKitchen();
    }

    static partial void UiManagers();
    static partial void UiGui();
    static partial void UiDining();
    static partial void UiTray();
    static partial void UiKitchen();
    static partial void UiLinkShell();
    static partial void UiLinkTray();
    static partial void UiLinkKitchen();
}
