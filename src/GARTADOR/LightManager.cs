/*
 * Draws the light paths in lights every frame. Entries sharing a trackId are consecutive points of
 * one path, and each entry becomes a segment with a running distance that restarts per track.
 * After StartTravel, a travelled distance grows by speed per second and is passed to the renderer.
 */
using UnityEngine;
using System.Collections.Generic;
using GARTADOR.Models;
using Light = GARTADOR.Models.Light;

namespace GARTADOR
{
    public class LightSegment
    {
        public Color color;
        public Vector3 start;
        public Vector3 end;
        public float startWidth;
        public float endWidth;
        public LightMoveType moveType;
        public float dist;
        public bool completionSegment;
    }

    public class LightManager : MonoBehaviour
    {
        public List<Light> lights;

        public ILightRenderer lightRenderer;
        public LightRenderer.Line line;
        public LightRenderer.VectorLight vlight;

        public float spreadFactor = 0.1f;
        public float lightStartWidth = 0.1f;
        public float speed = 10.0f;

        private float travelled;
        private bool isStartedToTravel = false;

        void Awake() {
            // The vlight renderer is chosen here, so Clear and Update use it.
            lightRenderer = vlight;
        }

        public void Clear() {
            lightRenderer.Clear();
            lights.Clear();
        }

        public void StartTravel() {
            travelled = 0;
            isStartedToTravel = true;
        }

        void Update() {

            if (isStartedToTravel) {
                travelled += speed * Time.deltaTime;
                lightRenderer.SetDistanceTravelled(travelled);
            }

            // The renderer is cleared before the empty-list return, so an empty list leaves
            // nothing drawn.
            lightRenderer.Clear();

            float width = lightStartWidth;
            float dist = 0;
            int trackId = 0;
            if (lights.Count > 0) {
                trackId = lights[0].trackId;
            } else {
                return;
            }
            for (int i = 0; i < lights.Count; i++) {
                Light l = lights[i];
                LightSegment segment = new LightSegment();

                if (l.trackId != trackId) {
                    dist = 0;
                    width = lightStartWidth;
                    trackId = l.trackId;
                }

                segment.start = l.from;
                segment.color = l.colorType == LightColorType.Single ? l.color : Color.white;

                // A segment ends at the next entry if that entry shares the track; otherwise it
                // runs 10 units along its direction. For example, with A(0,0) and B(3,4) on track
                // 1 and C on track 2: A→B has dist 0, B extends 10 units with dist 5, and C
                // restarts at 0.
                if (i + 1 < lights.Count) {
                    Light next = lights[i+1];
                    if (next.trackId == l.trackId) {
                        segment.end = next.from;
                    } else {
                        segment.end = l.from + (l.direction.normalized * 10);
                    }
                } else {
                    segment.end = l.from + (l.direction.normalized * 10);
                }
                segment.moveType = l.moveType;
                segment.startWidth = width;
                segment.endWidth = width;
                segment.dist = dist;
                segment.completionSegment = l.isComplation;
                dist += (segment.end - segment.start).magnitude;

                lightRenderer.Draw(segment);
            }
        }
    }
}
