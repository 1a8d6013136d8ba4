namespace SydaTia.Game
{
    public enum LevelMode
    {
        /// <summary>
        /// Five-stage chapters with a fixed camera.
        /// </summary>
        Classic,
        /// <summary>
        /// The long gift level; the camera follows the ball.
        /// </summary>
        Reward,
    }
}
