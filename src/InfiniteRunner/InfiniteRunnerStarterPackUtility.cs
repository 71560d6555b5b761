using UnityEngine;

namespace InfiniteRunner
{
    /// <summary>
    /// Utility. Atm, it is used to set a object and all its recursive children as active or inactive.
    /// Also used to calculate a Bezier Point from start, end and control points.
    /// </summary>
    public class InfiniteRunnerStarterPackUtility
    {
        /// <summary>
        /// Recursively set parameter as active or inactive on all of transform objects child transforms.
        /// </summary>
        /// <param name="obj">Transform to set active or inactive..</param>
        /// <param name="active">True = active and false = inactive.</param>
        public static void ActiveRecursively(Transform obj, bool active)
        {
            // Children are set before their parent, so the whole subtree ends in the requested
            // state.
            foreach(Transform child in obj)
            {
                ActiveRecursively(child, active);
            }
            obj.gameObject.SetActive(active);
        }

        /// <summary>
        /// Calculatea a Bezier point from start (p0), end (p1) and control (p2) positions. The t factor is between 0 and 1 and will calculate a point that is 0% to 100% of the curve.
        /// </summary>
        /// <param name="p0">Start position.</param>
        /// <param name="p1">End position.</param>
        /// <param name="p2">Control position.</param>
        /// <param name="t">T factor.</param>
        /// <returns>The vector3 Bezier position on the curve.</returns>
        public static Vector3 CalculateBezierPoint(Vector3 p0, Vector3 p1, Vector3 p2, float t)
        {
            // Quadratic Bezier with p1 weighted as the control point; t = 0.5 gives 0.25*p0 +
            // 0.5*p1 + 0.25*p2.
            float u = 1 - t;
            return u*u*p0 + 2*t*u*p1 + t*t*p2;
        }
    }
}
