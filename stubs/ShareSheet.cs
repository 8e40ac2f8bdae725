// Stand-in for the phone's share sheet, which the game reaches through a native plugin that is not
// here: Share prints "[share] FILE WxH" through Engine.Print instead of opening the sheet.
using UnityEngine;

public static partial class ShareSheet
{
    public static void Share(Texture2D image, string fileName)
    {
        Engine.Print("[share] " + fileName + " " + image.width + "x" + image.height);
    }
}
