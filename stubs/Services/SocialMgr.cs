// Stand-in for the sharing SDK: prints what would be shared.
using System;

namespace Ixberex
{
    public class SocialMgr : TSingleton<SocialMgr>
    {
        public void Init()
        {
            Console.WriteLine("[share] init");
        }

        /// <summary>Prints `[share] title: text url`.</summary>
        public void ShareTextWithURL(string title, string text, string url)
        {
            Console.WriteLine("[share] " + title + ": " + text + " " + url);
        }
    }
}
