using System.Collections.Generic;
using UnityEngine;

namespace SaveSystem
{
    /// <summary>
    /// Data class to keep track of the game state.
    /// Primary goal is to serialize it (JSON) to save game on device.
    /// </summary>
    [System.Serializable]
    public class LevelState
    {
        // Members
        public bool initialized = false;

        /// <summary>
        /// The base returns -1; per-level subclasses override it with their own ID.
        /// </summary>
        public virtual int GetID() { return -1; }

        /// <summary>
        /// Every list starts empty rather than null, so a fresh state can be iterated and
        /// serialized with nothing in it.
        /// </summary>
        public List<string> completedObjectives = new List<string>();
        public List<TokenState> tokenStates = new List<TokenState>();
        public List<InteractiveCharacterState> chars = new List<InteractiveCharacterState>();
        /// <summary>
        /// One entry per scene, read back through SetScenesActivationState on load.
        /// </summary>
        public List<bool> scenesActivationState = new List<bool>();
    }

    /// <summary>
    /// Marked Serializable so JsonUtility can write it inside the lists of the save.
    /// </summary>
    [System.Serializable]
    public class InteractiveCharacterState
    {
        // Members
        public int sceneID;
        public string charName;
        public List<string> listTokenPathSeen;
        public string currentAnimation;
    }

    [System.Serializable]
    public class InteractiveObjectState
    {
        public string objectName;
        public bool active;
        /// <summary>
        /// JsonUtility does not call this constructor when reading a save back; it fills the public
        /// fields directly.
        /// </summary>
        public InteractiveObjectState(string objectName, bool active)
        {
            this.objectName = objectName;
            this.active = active;
        }
    }
}
