/*
 * Stores a single object as JSON, using Unity's JsonUtility, in one fixed file under
 * Application.persistentDataPath and reads it back. Every Save overwrites that same file, whatever
 * T is, so Load must be asked for the type that was last saved.
 */
namespace Assets.Scripts.Utils
{
    using System.IO;
    using UnityEngine;

    public static class FileHelper
    {
        public static void Save<T>(T saveObject)
        {
            var json = JsonUtility.ToJson(saveObject);
            // WriteAllText creates the file or replaces its contents completely.
            File.WriteAllText(Application.persistentDataPath + "/savedGames.gd", json);
        }

        /// <summary>
        /// Returns null when the file does not exist or when FromJson throws ArgumentException. IO
        /// errors from ReadAllText are not caught. The class constraint is what allows null to be
        /// returned.
        /// </summary>
        public static T Load<T>() where T : class
        {
            if (File.Exists(Application.persistentDataPath + "/savedGames.gd"))
            {
                var json = File.ReadAllText(Application.persistentDataPath + "/savedGames.gd");
                try
                {
                    var save = JsonUtility.FromJson<T>(json);

                    return save;
                }
                catch (System.ArgumentException)
                {
                    return null;
                }
            }

            return null;
        }
    }
}
