/*
 * Plays a card renderer's book-of-life timeline: over the duration, the named material value runs
 * from 0 to the length.
 */
using UnityEngine;

namespace MotherGoose.Animation
{
    public class TorvaBexAnimator : MonoBehaviour
    {
        public float bookOfLifeDuration;
        public float bookOfLifeLength;
        public string bookOfLifeTimelimeVariableName;
        public float _time;

        public void Update()
        {
            Renderer r = GetComponent<Renderer>();
            if (r == null || string.IsNullOrEmpty(bookOfLifeTimelimeVariableName))
                return;
            _time += Time.deltaTime;
            float t = bookOfLifeDuration > 0f ? Mathf.Clamp01(_time / bookOfLifeDuration) : 1f;
            r.material.SetFloat(bookOfLifeTimelimeVariableName, t * bookOfLifeLength);
        }
    }
}
