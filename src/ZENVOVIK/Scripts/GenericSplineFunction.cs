/*
 * A closed Catmull-Rom path that a caller walks along. Points are collected until one is added as
 * last; that call samples the whole loop once, at 100 points per segment. Update moves a
 * fractional position that wraps around the samples, and GetActualPoint returns the sample at that
 * position.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ZENVOVIK {
    public class GenericSplineFunction
    {
        #region Private Vars
        private const int STEPS_PER_SEGMENT = 100;
        private List<Vector3> pointList = new List<Vector3>();
        private List<Vector3> curve = new List<Vector3>();
        private float actualStep = 0f;
        #endregion

        #region Methods
        // The last point closes the curve through all the points (Catmull-Rom).
        public void AddPoint(Vector3 point, bool last)
        {
            this.pointList.Add(point);
            if (last)
            {
                int count = this.pointList.Count;
                for (int actualPoint = 0; actualPoint < count; actualPoint++)
                {
                    // Neighbours wrap around, so the last segment joins back to the first point:
                    // with 4 points, segment 3 uses points 2, 3, 0 and 1.
                    Vector3 p0 = this.pointList[(actualPoint + count - 1) % count];
                    Vector3 p1 = this.pointList[actualPoint];
                    Vector3 p2 = this.pointList[(actualPoint + 1) % count];
                    Vector3 p3 = this.pointList[(actualPoint + 2) % count];
                    for (int step = 0; step < STEPS_PER_SEGMENT; step++)
                    {
                        // t runs from 0 to 0.99; t = 1 is left out because it equals the next
                        // segment's t = 0.
                        float t = step / (float)STEPS_PER_SEGMENT;
                        // At t = 0 the formula gives exactly p1, so each segment starts on its own
                        // point.
                        this.curve.Add(0.5f * (2f * p1 + (p2 - p0) * t + (2f * p0 - 5f * p1 + 4f * p2 - p3) * (t * t) + (3f * p1 - p0 - 3f * p2 + p3) * (t * t * t)));
                    }
                }
            }
        }
        public void Update(float steps)
        {
            // With 1200 samples, a position of 1199.5 advanced by 1 wraps to 0.5.
            this.actualStep = (this.actualStep + steps) % this.curve.Count;
        }
        public Vector3 GetActualPoint()
        {
            // The position is truncated to a sample; points between samples are not interpolated.
            return this.curve[(int)this.actualStep];
        }
        #endregion
    }
}
