/*
 * Static helpers for Unity coroutines that animate over time: a delayed callback, a move of local
 * position, alpha fades in and out for tk2dSprite, tk2dBaseSprite arrays and tk2dTextMesh, and a
 * number count-up on a text mesh. Each loop adds Time.deltaTime to a counter, derives t = counter
 * / duration, applies Mathf.Lerp, and yields WaitForEndOfFrame once per frame. The effect
 * therefore ends on the first frame whose accumulated time reaches the duration. The IEnumerators
 * do nothing until a MonoBehaviour drives them with StartCoroutine. PausedSpeed is ordinary code
 * that saves and restores AnimationState speeds in a dictionary owned by the caller.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;




namespace InfiniteRunner.Util
{
    public class Util
    {
        public delegate void Del(bool val);

        /// <summary>
        /// With a delay of 0.5 and frames of 0.2 s, the counter reaches 0.2, 0.4 and 0.6 across
        /// three yields, and then handler runs. With a delay of zero or less, handler runs at once
        /// on the first step, with no frame wait.
        /// </summary>
        public static IEnumerator DelayCall(Del handler, float delay = 0.5f, bool val = true)
        {
            if (delay > 0)
            {
                float counter = 0f;

                //Wait for the delay
                while (counter < delay)
                {
                    counter += Time.deltaTime;

                    yield return new WaitForEndOfFrame();
                }


                handler(val);
            }
            else
            {
                handler(val);
            }
        }

        /// <summary>
        /// duration is in seconds. Lerp clamps t at 1, so the frame that passes the
        /// duration lands exactly on finalPos. A duration of zero or less never moves the object.
        /// </summary>
        public static IEnumerator moveObject(GameObject objectToMove, float duration, Vector2 finalPos, Vector2 initialPos)
        {
            float counter = 0f;

            while (counter < duration)
            {
                counter += Time.deltaTime;


                Vector3 position = objectToMove.transform.localPosition;
                // t is the same for both axes, so the object moves in a straight line from
                // initialPos to finalPos. The z value of localPosition is kept unchanged.
                position.x = Mathf.Lerp(initialPos.x, finalPos.x, counter/duration);
                position.y = Mathf.Lerp(initialPos.y, finalPos.y, counter / duration);
                objectToMove.transform.localPosition = position;
                yield return new WaitForEndOfFrame();
            }
        }

        /// <summary>
        /// With fadeIn 0.5, maxAlpha 0.8 and frames of 0.2 s, alpha goes 0.32, 0.64, then 0.8,
        /// because t = 1.2 is clamped. A negative fadeIn skips both branches and leaves the sprite
        /// unchanged. Only alpha is changed; the sprite keeps its RGB.
        /// </summary>
        public static IEnumerator FadeIn(tk2dSprite objectToFade, float fadeIn,  float maxAlpha = 1)
        {
            // A zero duration sets maxAlpha at once instead of running the loop.
            if (fadeIn == 0)
            {
                Color color = objectToFade.color;
                color.a = maxAlpha;
                objectToFade.color = color;
            }
            else
            {
                float counter = 0f;

                //Fade in

                while (counter < fadeIn)
                {
                    counter += Time.deltaTime;


                    var col = objectToFade.color;
                    float newAlpha = Mathf.Lerp(0, maxAlpha, counter / fadeIn);
                    col.a = newAlpha;
                    objectToFade.color = col;
                    yield return new WaitForEndOfFrame();
                }
            }
        }

        public static IEnumerator FadeInDelayed(tk2dSprite objectToFade, float fadeIn, float delay, float maxAlpha = 1)
        {
            // Alpha is zeroed on the first step, before the delay, so the object stays invisible
            // while it waits.
            Color color = objectToFade.color;
            color.a = 0;
            objectToFade.color = color;

            if (fadeIn == 0)
            {
                // With no fade duration, the delay uses WaitForSeconds instead of the
                // frame-counting loop. The alpha then jumps straight to maxAlpha.
                if (delay > 0) yield return new WaitForSeconds(delay);
                color = objectToFade.color;
                color.a = maxAlpha;
                objectToFade.color = color;
            }
            else
            {
                float counter = 0f;

                //Wait for the delay
                while (counter < delay)
                {
                    counter += Time.deltaTime;

                    yield return new WaitForEndOfFrame();
                }

                // The counter is reset so that the fade's t starts from zero after the delay,
                // rather than carrying over the delay time.
                counter = 0f;

                //Fade in
                while (counter < fadeIn)
                {
                    counter += Time.deltaTime;


                     color = objectToFade.color;
                    float newAlpha = Mathf.Lerp(0, maxAlpha, counter / fadeIn);
                    color.a = newAlpha;
                    objectToFade.color = color;
                    yield return new WaitForEndOfFrame();
                }
            }
        }

        /// <summary>
        /// Same sequence as the tk2dSprite overload, applied to a text mesh's color.
        /// </summary>
        public static IEnumerator FadeInDelayed(tk2dTextMesh objectToFade, float fadeIn, float delay, float maxAlpha = 1)
        {
            Color color = objectToFade.color;
            color.a = 0;
            objectToFade.color = color;

            if (fadeIn == 0)
            {
                if (delay > 0) yield return new WaitForSeconds(delay);
                color = objectToFade.color;
                color.a = maxAlpha;
                objectToFade.color = color;
            }
            else
            {
                float counter = 0f;

                //Wait for the delay
                while (counter < delay)
                {
                    counter += Time.deltaTime;

                    yield return new WaitForEndOfFrame();
                }

                counter = 0f;

                //Fade in
                while (counter < fadeIn)
                {
                    counter += Time.deltaTime;


                    color = objectToFade.color;
                    float newAlpha = Mathf.Lerp(0, maxAlpha, counter / fadeIn);
                    color.a = newAlpha;
                    objectToFade.color = color;
                    yield return new WaitForEndOfFrame();
                }
            }
        }

        /// <summary>
        /// Works like FadeInDelayed, but each fade frame also sets the alpha of every tk2dSprite
        /// under the object. In Unity, GetComponentsInChildren also returns the object's own
        /// sprite.
        /// </summary>
        public static IEnumerator FadeInDelayedRec(tk2dSprite objectToFade, float fadeIn, float delay, float maxAlpha = 1)
        {
            Color color = objectToFade.color;
            color.a = 0;
            objectToFade.color = color;

            if (fadeIn == 0)
            {
                if (delay > 0) yield return new WaitForSeconds(delay);
                color = objectToFade.color;
                color.a = maxAlpha;
                objectToFade.color = color;
            }
            else
            {
                float counter = 0f;

                //Wait for the delay
                while (counter < delay)
                {
                    counter += Time.deltaTime;

                    yield return new WaitForEndOfFrame();
                }

                counter = 0f;

                //Fade in
                while (counter < fadeIn)
                {
                    counter += Time.deltaTime;


                    color = objectToFade.color;
                    float newAlpha = Mathf.Lerp(0, maxAlpha, counter / fadeIn);
                    color.a = newAlpha;
                    objectToFade.color = color;

                    // The list is fetched again each frame, so a sprite added under the object
                    // during the fade is faded from that frame on. Each child keeps its own RGB;
                    // only its alpha changes.
                    tk2dSprite[] children = objectToFade.gameObject.GetComponentsInChildren<tk2dSprite>();
                    foreach (tk2dSprite child in children)
                    {
                        color = child.color;
                        newAlpha = Mathf.Lerp(0, maxAlpha, counter / fadeIn);
                        color.a = newAlpha;
                        child.color = color;
                    }

                    yield return new WaitForEndOfFrame();
                }
            }
        }

        /// <summary>
        /// Needs at least one sprite, because element 0 supplies the color. Every sprite receives
        /// that first sprite's RGB with the shared alpha.
        /// </summary>
        public static IEnumerator FadeInDelayed(tk2dSprite[] objectsToFade, float fadeIn, float delay, float maxAlpha = 1)
        {
            Color color = objectsToFade[0].color;
            color.a = 0;
            for (int i = 0; i < objectsToFade.Length; i++)
            {
                
                objectsToFade[i].color = color;
            }

            if (fadeIn == 0)
            {
                if (delay > 0) yield return new WaitForSeconds(delay);
                color = objectsToFade[0].color;
                color.a = maxAlpha;
                for (int i = 0; i < objectsToFade.Length; i++)
                {
                    
                    objectsToFade[i].color = color;
                }
            }
            else
            {
                float counter = 0f;

                //Wait for the delay
                while (counter < delay)
                {
                    counter += Time.deltaTime;

                    yield return new WaitForEndOfFrame();
                }

                counter = 0f;

                //Fade in
                while (counter < fadeIn)
                {
                    counter += Time.deltaTime;


                    color = objectsToFade[0].color;
                    float newAlpha = Mathf.Lerp(0, maxAlpha, counter / fadeIn);
                    color.a = newAlpha;
                    for (int i = 0; i < objectsToFade.Length; i++)
                    {
                        
                        objectsToFade[i].color = color;
                    }
                    yield return new WaitForEndOfFrame();
                }
            }
        }

        /// <summary>
        /// A fadeIn of zero sets maxAlpha on every sprite at once. Otherwise each frame copies
        /// element 0's color, with the new alpha, to all sprites, so they all take its RGB.
        /// </summary>
        public static IEnumerator FadeIn(tk2dBaseSprite[] objectsToFade, float fadeIn, float maxAlpha = 1)
        {
            float counter = 0f;
            //Fade in
            if (fadeIn == 0)
            {
                Color color = objectsToFade[0].color;
                color.a = maxAlpha;
                for (int i = 0; i < objectsToFade.Length; i++)
                {
                    
                    objectsToFade[i].color = color;
                }
            }
            else
            {
                while (counter < fadeIn)
                {
                    counter += Time.deltaTime;

                    Color col = objectsToFade[0].color;
                    float newAlpha = Mathf.Lerp(0f, maxAlpha, counter / fadeIn);
                    col.a = newAlpha;
                    for (int i = 0; i < objectsToFade.Length; i++)
                    {
                        objectsToFade[i].color = col;
                    }

                    yield return new WaitForEndOfFrame();
                }
            }
        }

        /// <summary>
        /// A fadeOut of zero or less never enters the loop, so alpha stays as it is. On the frame
        /// that passes fadeOut, t is clamped to 1 and alpha lands on exactly 0.
        /// </summary>
        public static IEnumerator FadeOut(tk2dSprite objectToFade, float fadeOut, float maxAlpha = 1)
        {
            float counter = 0f;



            //Fade out
            while (counter < fadeOut)
            {
                counter += Time.deltaTime;

                var col = objectToFade.color;
                float newAlpha = Mathf.Lerp(maxAlpha, 0f, counter / fadeOut);
                col.a = newAlpha;
                objectToFade.color = col;
                yield return new WaitForEndOfFrame();
            }

        }
		
		public static IEnumerator FadeOut(tk2dBaseSprite[] objectsToFade, float fadeOut, float maxAlpha = 1)
        {
            float counter = 0f;

			
			
            //Fade out
            while (counter < fadeOut)
            {
                counter += Time.deltaTime;

                // This is checked each frame, so the fade stops quietly when the array is null or
                // empty or its first sprite has been destroyed, and skips any other destroyed
                // sprite. Unity's == null is true for destroyed objects.
                if (objectsToFade == null || objectsToFade.Length == 0 || objectsToFade[0] == null)
				{
					yield break;
				}
                // The color comes from the first sprite, so every live sprite gets its RGB with
                // the shared alpha.
                var col = objectsToFade[0].color;
                float newAlpha = Mathf.Lerp(maxAlpha, 0f, counter / fadeOut);
                col.a = newAlpha;
                for (int i = 0; i < objectsToFade.Length; i++)
                {
                    
                    if (objectsToFade[i] != null) objectsToFade[i].color = col;
                }

                yield return new WaitForEndOfFrame();
            }

        }

        /// <summary>
        /// Unlike the tk2dSprite overload, a fadeIn of zero here never enters the loop, so the
        /// alpha is left untouched.
        /// </summary>
        public static IEnumerator FadeIn(tk2dTextMesh objectToFade, float fadeIn, float maxAlpha = 1)
        {
            float counter = 0f;

            //Fade in

            while (counter < fadeIn)
            {
                counter += Time.deltaTime;


                var col = objectToFade.color;
                float newAlpha = Mathf.Lerp(0, maxAlpha, counter / fadeIn);
                col.a = newAlpha;
                objectToFade.color = col;
                yield return new WaitForEndOfFrame();
            }
        }

        /// <summary>
        /// Fades from maxAlpha down to 0 over fadeOut seconds. A zero or negative duration changes
        /// nothing.
        /// </summary>
        public static IEnumerator FadeOut(tk2dTextMesh objectToFade, float fadeOut, float maxAlpha = 1)
        {
            float counter = 0f;


            //Fade out
            while (counter < fadeOut)
            {
                counter += Time.deltaTime;

                var col = objectToFade.color;
                float newAlpha = Mathf.Lerp(maxAlpha, 0f, counter / fadeOut);
                col.a = newAlpha;
                objectToFade.color = col;
                yield return new WaitForEndOfFrame();
            }

        }

        /// <summary>
        /// Fades the sprite and each tk2dSprite found under it by the same alpha each frame. The
        /// sprite list is fetched again on every frame.
        /// </summary>
        public static IEnumerator FadeOutRec(tk2dSprite objectToFade, float fadeOut, float maxAlpha = 1)
        {
            float counter = 0f;



            //Fade out
            while (counter < fadeOut)
            {
                counter += Time.deltaTime;

                var col = objectToFade.color;
                float newAlpha = Mathf.Lerp(maxAlpha, 0f, counter / fadeOut);
                col.a = newAlpha;
                objectToFade.color = col;

                tk2dSprite[] children = objectToFade.gameObject.GetComponentsInChildren<tk2dSprite>();
                foreach (tk2dSprite child in children)
                {
                    col = child.color;
                    newAlpha = Mathf.Lerp(maxAlpha, 0f, counter / fadeOut);
                    col.a = newAlpha;
                    child.color = col;
                }


                yield return new WaitForEndOfFrame();
            }

        }

        public static IEnumerator CountUp(tk2dTextMesh objectToCount, float time, int toNumber)
        {
            float counter = 0f;

            while (counter < time)
            {
                counter += Time.deltaTime;

                // The shown number is truncated toward zero. With toNumber 100, time 2 and a
                // counter of 0.7, the text reads "35".
                objectToCount.text = "" + (int)(toNumber * (counter / time));
                yield return new WaitForEndOfFrame();
            }
            // Runs once the loop ends, or at once when time is zero or less, so the final text is
            // always exactly toNumber.
            objectToCount.text = "" + toNumber;
        }

        /// <summary>
        /// A clip's speed on a pause (0, its speed kept in speeds) or on a resume (the speed kept, or
        /// its own if the pause did not see it).
        /// </summary>
        public static float PausedSpeed(AnimationState state, bool paused, Dictionary<AnimationState, float> speeds)
        {
            if (paused)
            {
                // The speed seen at pause time is stored, and the clip is stopped by returning 0.
                speeds[state] = state.speed;
                return 0;
            }
            float speed;
            // The stored entry is not removed on resume, so a later resume without a new pause
            // gets the same saved speed back.
            return speeds.TryGetValue(state, out speed) ? speed : state.speed;
        }
    }
}
