// Stand-in for the Rewired input library (namespace Rewired): player 0's buttons and pad motors.
// The host presses a named action with PressButton; it is down for the next frame only.
using System.Collections.Generic;

namespace Rewired
{
    public static class ReInput
    {
        public static readonly PlayerList players = new PlayerList();
    }

    public class PlayerList
    {
        private readonly Player player = new Player();

        public Player GetPlayer(int playerId) { return player; }

        internal void BeginFrame() { player.BeginFrame(); }
        internal void EndFrame() { player.down.Clear(); }
        internal void Clear() { player.Clear(); }
    }

    public class Player
    {
        private readonly HashSet<string> pressed = new HashSet<string>();
        internal readonly HashSet<string> down = new HashSet<string>();
        private readonly float[] motors = new float[2];

        /// <summary>The host's part: holds the action's button down for the next frame only.</summary>
        public void PressButton(string action) { pressed.Add(action); }

        public bool GetButtonDown(string action) { return down.Contains(action); }

        public bool GetAnyButtonDown() { return down.Count > 0; }

        public void SetVibration(int motorIndex, float motorLevel) { motors[motorIndex] = motorLevel; }

        /// <summary>The host's part: the level the pad's motor was last set to.</summary>
        public float GetVibration(int motorIndex) { return motors[motorIndex]; }

        internal void BeginFrame()
        {
            down.UnionWith(pressed);
            pressed.Clear();
        }

        internal void Clear()
        {
            pressed.Clear();
            down.Clear();
            motors[0] = motors[1] = 0;
        }
    }
}
