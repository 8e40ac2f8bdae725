// Stand-in for the native share plugin NativeShare (the phone's share sheet is not here): Share()
// prints "[share] FILE WxH" through Engine.Print for each image added.
using System.Collections.Generic;
using UnityEngine;

public partial class NativeShare
{
    readonly List<string> m_Files = new List<string>();

    public NativeShare AddFile(Texture2D texture, string createdFileName = "Image.png")
    {
        m_Files.Add(createdFileName + " " + texture.width + "x" + texture.height);
        return this;
    }

    public void Share()
    {
        foreach (string f in m_Files) Engine.Print("[share] " + f);
    }
}
