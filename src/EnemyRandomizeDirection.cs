/*
 * On Start, sets one local Euler axis of each listed transform to an angle taken from a shared
 * random table, leaving the other two axes unchanged.
 */
using UnityEngine;

public class EnemyRandomizeDirection : MonoBehaviour
{
	public enum Axis
	{
		X = 0,
		Y = 1,
		Z = 2
	}

	[System.Serializable]
	public struct Randomize
	{
		public Transform transform;

		public Axis axis;
	}

	public int seed;

	public Randomize[] randomTransforms;

	public void Start()
	{
		// Every entry reads the same table slot, RandomChances[seed], so all listed transforms get
		// the same angle. A value of 0.25, for example, gives 90 degrees. The seed must be a valid
		// index into that table.
		Randomize[] entries = randomTransforms;
		for (int i = 0; i < entries.Length; i++)
		{
			Randomize randomize = entries[i];
			if (randomize.axis == Axis.X)
			{
				randomize.transform.localEulerAngles = new Vector3(360f * TextureGenerator.RandomChances[seed], randomize.transform.localEulerAngles.y, randomize.transform.localEulerAngles.z);
			}
			else if (randomize.axis == Axis.Y)
			{
				randomize.transform.localEulerAngles = new Vector3(randomize.transform.localEulerAngles.x, 360f * TextureGenerator.RandomChances[seed], randomize.transform.localEulerAngles.z);
			}
			else
			{
				randomize.transform.localEulerAngles = new Vector3(randomize.transform.localEulerAngles.x, randomize.transform.localEulerAngles.y, 360f * TextureGenerator.RandomChances[seed]);
			}
		}
	}
}
