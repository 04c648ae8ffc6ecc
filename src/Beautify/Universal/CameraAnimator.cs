/*
 * Camera animator component whose per-frame Update does nothing.
 */
using UnityEngine;
using UnityEngine.Serialization;
using Beautify.Demos;

namespace Beautify.Universal
{
	public class CameraAnimator : MonoBehaviour
	{


		public void Update()
		{

		}

	}
}
