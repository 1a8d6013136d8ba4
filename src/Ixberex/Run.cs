namespace Ixberex
{
    /// <summary>
    /// Event handler: key is the event id as int, param the payload given to Send.
    /// </summary>
    public delegate void Run(int key, params object[] param);
}
