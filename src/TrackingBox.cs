using System.Collections.Generic;

namespace DataSpace
{
    /// <summary>
    /// One tracked object as the perception data gives it. Yaw is in radians.
    /// </summary>
    public class TrackingBox
    {
        public int dataType;
        public int ClassificationType;
        public int ObjectId;
        public int moving_status;
        public int ghost_type;
        public float CenterX;
        public float CenterY;
        public float CenterZ;
        public float Length;
        public float Width;
        public float Height;
        public float Yaw;
        /// <summary>
        /// The predicted path; six points are drawn when it is shown.
        /// </summary>
        public List<TrajectoryPoint> trajectoryPoint = new List<TrajectoryPoint>();
    }

    /// <summary>
    /// One point of a predicted path.
    /// </summary>
    public class TrajectoryPoint
    {
        public float X;
        public float Y;
    }
}
