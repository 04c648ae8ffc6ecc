/*
 * On start, turns off anti-aliasing and caps the frame rate at 60, then calls an empty text update
 * every frame.
 */
using TMPro;
using UnityEngine;

namespace Beautify.Demos
{
	public class Demo : MonoBehaviour
	{

		public void Start()
		{

			QualitySettings.antiAliasing = 0;
			Application.targetFrameRate = 60;

		}

		public void Update()
		{

			UpdateText();

		}

		public void UpdateText()
		{

		}

	}
}
