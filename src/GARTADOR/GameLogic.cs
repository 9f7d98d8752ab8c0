/*
 * Traces each level source's light through draggable pieces, blocks and the destination with 2D
 * raycasts, and runs the editing, playing and completed states of one level. Reset takes a level,
 * empties its fill and reopens input. StartPlaying freezes item input, rebuilds
 * lightManager.lights from the traced rays and starts travel, and StopPlaying undoes that unless
 * the level is already complete. ComplationSegment adds frame time to a fill amount and awards
 * stars through GameManager when it reaches 1. TrackLight depends on DragLayer, which Start sets.
 */
using GARTADOR;
using GARTADOR.Models;
using Light = GARTADOR.Models.Light;
using GARTADOR.Objects;
using System.Collections.Generic;
using UnityEngine;
namespace GARTADOR
{
    /// <summary>
    /// One hop of a traced ray: the light that arrived, the light that came out, and whether a
    /// draggable, a block or the destination produced it.
    /// </summary>
    class RayTrack
    {
        public Light incoming;
        public Light outgoing;
        public BaseDraggable draggable;
        public bool IsBlock;
        public bool IsDestination;
    }
    public class GameLogic : MonoBehaviour {
        #region refs;

        public LightManager lightManager;
        #endregion
        #region properties;
        Level level;
        public Level Level { get { return level; } }
        bool isPlaying;
        public bool IsPlaying { get { return isPlaying; } }
        bool isCompleted;
        /// <summary>
        /// Fill progress of the destination from 0 to 1, raised by Time.deltaTime on each
        /// ComplationSegment call, so it fills after one second of accumulated frame time.
        /// </summary>
        float complationAmount;
        #endregion
        LayerMask DragLayer;
        void  Start(){
         // NameToLayer returns a layer index, not a bit mask, so TrackLight shifts it with
         // 1<<DragLayer.value to build the raycast mask.
         DragLayer = LayerMask.NameToLayer("draggables");
        }
        #region methods
        /// <summary>
        /// Hides the previous level object, zeroes the fill meter and restarts input; the new level
        /// is not activated here.
        /// </summary>
        public void Reset(Level level)
        {
            lightManager.Clear();
            isCompleted = false;
            isPlaying = false;
            complationAmount = 0;
            if (this.level != null) this.level.gameObject.SetActive(false);
            this.level = level;
            level.destination.FillTo(0);
            InputManager.instance.StartInput();
        }
        /// <summary>
        /// Builds lightManager.lights per source in order: the source light followed by the
        /// outgoing light of each of its hops. For example, two sources with tracks of 2 and 0 hops
        /// give [source0, hop0, hop1, source1]. Each outgoing light is stamped with its track index
        /// i, so it shares its source's trackId.
        /// </summary>
        void InitLights()
        {
            var sourcelights = SourceLights();
            lightManager.lights = new List<Light>();
            var tracks = new List<List<RayTrack>>();

            foreach (var sl in sourcelights)
            {
                var track = TrackLight(sl);
                tracks.Add(track);
            }
            for (int i = 0; i < tracks.Count; i++)
            {
                var track = tracks[i];
                lightManager.lights.Add(sourcelights[i]);
                for (int j = 0; j < track.Count; j++)
                {
                    var it = track[j];

                    it.outgoing.trackId = i;
                    lightManager.lights.Add(it.outgoing);
                }

            }
        }
        /// <summary>
        /// Follows one light hop by hop, casting at most 20 rays of length 10 against the
        /// draggables layer only. A draggable's output becomes the next ray. A block or accepting
        /// destination adds a final record and ends the trace, as does a miss or a draggable that
        /// returns null.
        /// </summary>
        List<RayTrack> TrackLight(Light sl)
        {
            var tracks = new List<RayTrack>();
            Collider2D skipcollider = null;
            int count = 0;
            int iterations = 20;
            while (count < iterations)
            {
                count++;
                // The collider hit last is disabled for this cast so that a ray leaving a piece
                // does not hit that same piece again; it is re-enabled right after the cast on
                // every path.
                if (skipcollider != null) skipcollider.enabled = false;
                var info = Physics2D.Raycast(sl.from, sl.direction,10f,1<<DragLayer.value);
                if (info.collider == null)
                {
                    if (skipcollider != null) skipcollider.enabled = true;
                    return tracks;
                }

                if (skipcollider != null) skipcollider.enabled = true;
                // Remember this hit so that it is excluded from the next cast.
                skipcollider = info.collider;

                var draggable = info.collider.gameObject.GetComponent<BaseDraggable>();
                if (draggable == null)
                {
                    if (skipcollider != null) skipcollider.enabled = true;
                    var block = info.collider.gameObject.GetComponent<Block>();
                    if (block != null)
                    {
                        tracks.Add(new RayTrack
                        {
                            IsBlock = true,
                            draggable = null,
                            incoming = sl,
                            outgoing = block.HitLight(info)
                        });
                    }

                    var dst = info.collider.gameObject.GetComponent<LightDestination>();
                    // The destination records a hop only when CheckLight accepts the incoming
                    // light.
                    if (dst != null && dst.CheckLight(sl)) {
                      tracks.Add(new RayTrack
                        {
                            draggable = null,
                            incoming = sl,
                            IsDestination =true,
                            outgoing = dst.HitLight(info)
                        });  
                    }
                    return tracks;
                }

                var incomingToDraggable = new List<Light>();
                incomingToDraggable.Add(sl);
                var outgoing = draggable.HitLight(incomingToDraggable, info);
                // A null output means the draggable absorbs the light, which ends the track.
                if (outgoing == null)
                {
                    if (skipcollider != null) skipcollider.enabled = true;
                    return tracks;
                }


                tracks.Add(new RayTrack
                {
                    draggable = draggable,
                    incoming = sl,
                    outgoing = outgoing
                });

                // The outgoing light supplies the next ray's origin and direction.
                sl = outgoing;
            }
            // Reached only after 20 hops, which caps a ray that keeps bouncing between pieces.
            return tracks;


        }
  
        /// <summary>
        /// Converts each level source into a Light that starts at its position. The angle is in
        /// degrees, so an angle of 90 gives the direction (cos 90°, sin 90°) = (0, 1), straight up.
        /// trackId is the source's index, which matches the track index InitLights assigns.
        /// </summary>
        List<Light> SourceLights()
        {
            var lights = new List<Light>();
            for (int i = 0; i < level.sources.Count; i++)
            {
                var source = level.sources[i];
                var light = new Light();
                light.from = source.transform.position;
                light.moveType = source.moveType;
                light.colorType = source.colorType;
                light.color = source.color;
                light.trackId = i;
                light.direction = new Vector2(Mathf.Cos(Mathf.Deg2Rad * source.angle), Mathf.Sin(Mathf.Deg2Rad * source.angle));
                lights.Add(light);
            }
            return lights;
        }

        /// <summary>
        /// Item input is frozen and InputManager stopped before the lights are traced, and
        /// InitLights fills lightManager.lights before StartTravel is called.
        /// </summary>
        public void StartPlaying()
        {
            foreach (var item in level.items)
            {
                item.inputInactive = true;
            }
            InputManager.instance.StopInput();
            isPlaying = true;
            InitLights();
            lightManager.StartTravel();
            GameManager.instance.stopPlayingBtn.gameObject.SetActive(true);
        }
        public void StopPlaying()
        {
            // Once the level is completed, stopping is ignored, so the lights and locked input
            // remain until Reset.
            if (isCompleted) return;
            lightManager.Clear();
            foreach (var item in level.items)
            {
                item.inputInactive = false;

            }
            InputManager.instance.StartInput();
            isPlaying = false;
            GameManager.instance.stopPlayingBtn.gameObject.SetActive(false);
        }

        /// <summary>
        /// Stars start at 1 and gain one for each item left outside the grid, capped at 3. For
        /// example, two of four items outside gives 1 + 2 = 3, and none outside gives 1.
        /// </summary>
        public void ComplationSegment()
        {
            // isCompleted makes the award happen only once, even if calls continue after the fill
            // reaches 1.
            if (isCompleted) return;
            complationAmount += Time.deltaTime;
            level.destination.FillTo(complationAmount);
            if (complationAmount >= 1)
            {
                isCompleted = true;
                int stars = 1;
                foreach (var item in level.items)
                {
                    if(!item.isInsideGrid) stars++;
                }

                if (stars > 3) stars = 3;

                GameManager.instance.CompleteGame(stars);
            }

        }
        #endregion

    }
}
