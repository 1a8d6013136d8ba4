namespace SydaTia.Game
{
    /// <summary>
    /// A level's hint line: its two end points as "x,y,z" strings.
    /// </summary>
    public class GuideInfo
    {
        public string Position1;
        public string Position2;
    }
}
