namespace Project.Core
{
    //Represents the different states the game can have.
    public class GameState
    {
        public enum GameStateEnum
        {
            Init,
            Menu,
            Live,
            Cutscene,
            Paused
        }

        /// <summary>
        /// Static, so the state is shared globally and survives scene loads.
        /// </summary>
        public static GameStateEnum State { get; set; }
    }
}
