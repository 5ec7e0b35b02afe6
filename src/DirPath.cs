/*
 * Builds the path of the best-score file inside the app's persistent data folder.
 */
using UnityEngine;

public class DirPath {
	public static string FILE_PATH = string.Format("{0}/score.txt", Application.persistentDataPath);
}
