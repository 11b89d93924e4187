/*
 * Holds one placed product of a room: its family and variant, user code, system and 3D position,
 * and the operation to run on it, with a flag saying whether that operation may run.
 * AirDeviceInstance adds an airflow. ClimateBeamInstance adds cooling and heating powers and four
 * project systems.
 */
using System.Windows.Media.Media3D;
using BelviLix.Plugins.Models.Ventilation;

namespace BelviLix.Plugins.Models.Spaces
{
    /// <summary>
    /// One placed product of a room, with the operation the plug-in is to carry out on it.
    /// </summary>
    public class ProductInstance
    {
        /// <summary>
        /// NONE is the first member, so a new instance's Operation is NONE until it is set.
        /// </summary>
        public enum OperationType
        {
            NONE,
            INSERT,
            UPDATE,
            DELETE
        }

        public string FamilyId { get; set; }
        public string VariantId { get; set; }
        public OperationType Operation { get; set; }
        /// <summary>
        /// Kept apart from Operation, so an operation can be recorded while its running is still
        /// blocked.
        /// </summary>
        public bool CanExecuteOperation { get; set; }
        public string UserCode { get; set; }
        public string SystemId { get; set; }
        public Point3D Position { get; set; }
    }

    public class AirDeviceInstance : ProductInstance
    {
        public double AirFlow { get; set; }
    }

    public class ClimateBeamInstance : ProductInstance
    {
        /// <summary>
        /// The two powers are plain numbers with no unit checked here. Each of the four systems
        /// below is set on its own and may be left null.
        /// </summary>
        public double CoolingPower { get; set; }
        public double HeatingPower { get; set; }
        public BelviLixProjectSystem CoolingSystem { get; set; }
        public BelviLixProjectSystem CoolinRetSystem { get; set; }
        public BelviLixProjectSystem HeatingSystem { get; set; }
        public BelviLixProjectSystem HeatingRetSystem { get; set; }
    }
}
