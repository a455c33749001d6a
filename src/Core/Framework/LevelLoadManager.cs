/*
 * Maps values of the Level enum to build indices and names, and loads a scene by casting the enum
 * to its index. This means each enum value must equal the build index of its scene.
 */
using System;
using UnityEngine;

namespace Core.Framework
{
    public class LevelLoadManager : MonoBehaviour
    {
        private static LevelLoadManager instanceInternal = null;

        public static int GetLevelID(Level level)
        {
            return (int)level;
        }
        public static string GetLevelName(Level level)
        {
            return Enum.GetName(typeof(Level), level);
        }

        public static LevelLoadManager Instance
        {
            get
            {
                if (instanceInternal == null)
                {
                    instanceInternal = new LevelLoadManager();
                }
                return instanceInternal;
            }
        }

        public void LoadLevel( Level level )
        {
            try
            {
                // If this call throws a UnityException, it is only logged, and the current scene
                // keeps running.
                Application.LoadLevel((int)level);
            }
            catch (UnityException e)
            {
                Debug.Log("Failed to load level by enum! Were the build settings changed but not the level enum values in this file? " + e.ToString());
            }
        }
    }
}
