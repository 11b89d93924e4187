/*
 * Wraps one air device package for the package manager dialog. The constructor splits the project
 * systems into exhaust and outdoor choice lists and seeds the package's two airflows from its
 * devices. The properties then read and write straight through to the wrapped package. Product
 * codes are looked up each time they are read, and Validate reports the first missing user code or
 * system selection.
 */
using System;
using System.Collections.Generic;
using BelviLix.Plugins.Models.Ventilation;
using BelviLix.Plugins.UI;
using Welvidor.WPFAPI.ViewModels;

namespace BelviLix.Plugins.UI.ViewModels
{
    public class AirDevicePackageViewModel : VMBase
    {
        public AirDevicePackageViewModel(AirDevicePackage devicePackage, List<BelviLixProjectSystem> systems)
        {
            // FindAll returns new lists, so these choice lists are separate from the caller's
            // list; a null systems list throws here before anything else is set.
            ExhaustSystems = systems.FindAll(system => system.SystemTypeID == MagiDefines.EWA_SystemType.SE_EXHAUST);
            OutdoorSystems = systems.FindAll(system => system.SystemTypeID == MagiDefines.EWA_SystemType.SE_OUTDOOR);

            // Must be assigned before the block below, because the ExhaustAirflow and
            // OutdoorAirflow setters write into DevicePackage.
            DevicePackage = devicePackage;

            // Special case to calculate the total extract and supply airflow for showing them
            // in the package manager user interface to user.
            try
            {
                // The first device of each class is taken, and only its first variant's airflow is
                // used as the package total; a device with no variants leaves the airflow as the
                // package already had it.
                AirDevice exhaustDevice = devicePackage.Devices.Find(device => device.Class == "dExhaustType");
                if (exhaustDevice?.Variants.Count > 0)
                {
                    ExhaustAirflow = exhaustDevice.Variants[0].AirFlow;
                }

                AirDevice outdoorDevice = devicePackage.Devices.Find(device => device.Class == "dOutdoorType");
                if (outdoorDevice?.Variants.Count > 0)
                {
                    OutdoorAirflow = outdoorDevice.Variants[0].AirFlow;
                }
            }
            catch (Exception)
            {

            }
        }

        public string UserCode
        {
            get
            {
                return DevicePackage.UserCode;
            }
            set
            {
                DevicePackage.UserCode = value;
            }
        }
        public int HeightLevel
        {
            get
            {
                return DevicePackage.HeightLevel;
            }
            set
            {
                DevicePackage.HeightLevel = value;
            }
        }
        public double ExhaustAirflow
        {
            get
            {
                return DevicePackage.ExhaustAirflow;
            }
            set
            {
                DevicePackage.ExhaustAirflow = value;
            }
        }
        public double OutdoorAirflow
        {
            get
            {
                return DevicePackage.OutdoorAirflow;
            }
            set
            {
                DevicePackage.OutdoorAirflow = value;
            }
        }
        /// <summary>
        /// Write-only: only the chosen system's ID is stored on the package, where Validate later
        /// checks it; a null value throws.
        /// </summary>
        public BelviLixProjectSystem ExhaustSystem
        {
            set
            {
                DevicePackage.ExhaustSystemID = value.ID;
            }
        }
        public BelviLixProjectSystem OutdoorSystem
        {
            set
            {
                DevicePackage.OutdoorSystemID = value.ID;
            }
        }
        public bool IncludesExhaust
        {
            get
            {
                return DevicePackage.IncludesExhaustDevice;
            }
        }
        public bool IncludesOutdoor
        {
            get
            {
                return DevicePackage.IncludesOutdoorDevice;
            }
        }
        public bool IncludesRoofInlet
        {
            get
            {
                return DevicePackage.IncludesRoofInlet;
            }
        }
        /// <summary>
        /// Reads the first device's first variant and returns the value of its code whose Area is
        /// "All" in any letter case. No devices gives an empty string. No variants, or no such code
        /// (Find gives null, so .Value throws), is caught and also gives an empty string.
        /// </summary>
        public string ProductCode
        {
            get
            {
                try
                {
                    if (DevicePackage.Devices.Count > 0)
                    {
                        return DevicePackage.Devices[0].Variants[0].ProductCodes.Find(code => code.Area.Equals("All", StringComparison.CurrentCultureIgnoreCase)).Value;
                    }
                }
                catch (Exception)
                {

                }
                return string.Empty;
            }
        }
        /// <summary>
        /// Returns the inlet variant's "All" code, but the guard counts Devices, so a package with
        /// no devices gives an empty string even when it has an inlet; a missing inlet or code is
        /// caught and also gives an empty string.
        /// </summary>
        public string ProductCodeInlet
        {
            get
            {
                try
                {
                    if (DevicePackage.Devices.Count > 0)
                    {
                        return DevicePackage.Inlet.Variant.ProductCodes.Find(code => code.Area.Equals("All", StringComparison.CurrentCultureIgnoreCase)).Value;
                    }
                }
                catch (Exception)
                {

                }
                return string.Empty;
            }
        }
        public List<BelviLixProjectSystem> ExhaustSystems { get; set; }
        public List<BelviLixProjectSystem> OutdoorSystems { get; set; }

        public AirDevicePackage DevicePackage { get; set; }

        /// <summary>
        /// Returns false and sets message at the first failing check; when all checks pass, message
        /// keeps whatever the caller passed in. Only an empty string fails the user code check, not
        /// null. A missing system ID counts only for a device the package includes: for example, no
        /// outdoor device with an empty OutdoorSystemID still passes.
        /// </summary>
        public bool Validate(ref string message)
        {
            bool valid = true;
            if (UserCode == string.Empty)
            {
                message = "User Code is empty.";
                valid = false;
            }
            else if ((string.IsNullOrEmpty(DevicePackage.OutdoorSystemID) && IncludesOutdoor) ||
                (string.IsNullOrEmpty(DevicePackage.ExhaustSystemID) && IncludesExhaust))
            {
                message = "System selection missing.";
                valid = false;
            }
            return valid;
        }
    }
}
