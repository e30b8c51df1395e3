// Replacement for the PlayerPrefsX array helper: a Vector3 array is kept in UnityEngine.PlayerPrefs
// as one string of floats (x y z x y z ...) written in the invariant culture.
using System.Globalization;
using UnityEngine;

public class PlayerPrefsX
{
	public static bool SetVector3Array(string key, Vector3[] value)
	{
		if (value == null) value = new Vector3[0];
		var parts = new string[value.Length * 3];
		for (int i = 0; i < value.Length; i++)
		{
			parts[i * 3] = value[i].x.ToString("R", CultureInfo.InvariantCulture);
			parts[i * 3 + 1] = value[i].y.ToString("R", CultureInfo.InvariantCulture);
			parts[i * 3 + 2] = value[i].z.ToString("R", CultureInfo.InvariantCulture);
		}
		PlayerPrefs.SetString(key, string.Join(" ", parts));
		return true;
	}

	// An empty array when the key is missing or its value is not a list of x y z triples.
	public static Vector3[] GetVector3Array(string key)
	{
		if (!PlayerPrefs.HasKey(key)) return new Vector3[0];
		string[] parts = PlayerPrefs.GetString(key).Split(new[] { ' ' }, System.StringSplitOptions.RemoveEmptyEntries);
		if (parts.Length % 3 != 0) return new Vector3[0];
		var result = new Vector3[parts.Length / 3];
		for (int i = 0; i < result.Length; i++)
		{
			float x, y, z;
			if (!float.TryParse(parts[i * 3], NumberStyles.Float, CultureInfo.InvariantCulture, out x) ||
			    !float.TryParse(parts[i * 3 + 1], NumberStyles.Float, CultureInfo.InvariantCulture, out y) ||
			    !float.TryParse(parts[i * 3 + 2], NumberStyles.Float, CultureInfo.InvariantCulture, out z))
				return new Vector3[0];
			result[i] = new Vector3(x, y, z);
		}
		return result;
	}
}
