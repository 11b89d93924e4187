/*
 * Checks AirDevicePackageViewModel against packages built in code. It checks that the view model
 * splits the given systems by type and writes the package's exhaust and outdoor airflows from the
 * first device of each class. It also checks that it reads the ALL-area product codes and that it
 * validates one entry at a time. The last test checks the AirDevice helpers that read ALL codes
 * and find the selected variant. Device builds a one-variant device, and Systems gives one
 * exhaust, one outdoor and one supply system.
 */
using System.Collections.Generic;
using BelviLix.Plugins.Models.Ventilation;
using BelviLix.Plugins.UI.ViewModels;
using Xunit;

namespace BelviLix.Plugins.Tests
{
    public class AirDevicePackageViewModelTests
    {
        /// <summary>
        /// A null allCode leaves the variant without codes. Otherwise an FI code goes ahead of the
        /// ALL one, so the asserts show that the ALL area is chosen, not simply the first code.
        /// </summary>
        private static AirDevice Device(string deviceClass, float airFlow, string allCode)
        {
            var variant = new AirDeviceVariant() { AirFlow = airFlow };
            if (allCode != null)
            {
                variant.ProductCodes.Add(new ProductCode() { Area = "FI", Value = "local" });
                variant.ProductCodes.Add(new ProductCode() { Area = "ALL", Value = allCode });
            }
            var device = new AirDevice() { Class = deviceClass };
            device.Variants.Add(variant);
            return device;
        }

        private static List<BelviLixProjectSystem> Systems()
        {
            return new List<BelviLixProjectSystem>()
            {
                new BelviLixProjectSystem("1", "Exhaust 1", MagiDefines.EWA_SystemType.SE_EXHAUST, string.Empty),
                new BelviLixProjectSystem("2", "Outdoor 1", MagiDefines.EWA_SystemType.SE_OUTDOOR, string.Empty),
                new BelviLixProjectSystem("3", "Supply 1", MagiDefines.EWA_SystemType.SE_SUPPLY, string.Empty),
            };
        }

        [Fact]
        public void Package_IsShownWithItsSystemsTotalsAndCodes_AndValidatedOnceComplete()
        {
            // The third device repeats the exhaust class with 999, so expecting 120 and EX-100
            // shows that only the first exhaust device counts. The inlet reuses the outdoor
            // device's variant, which gives ProductCodeInlet OD-100.
            var package = new AirDevicePackage() { UserCode = "P1" };
            package.Devices.Add(Device("dExhaustType", 120f, "EX-100"));
            package.Devices.Add(Device("dOutdoorType", 80f, "OD-100"));
            package.Devices.Add(Device("dExhaustType", 999f, "EX-200"));
            package.Inlet = new RoofInlet() { Variant = package.Devices[1].Variants[0] };

            var viewModel = new AirDevicePackageViewModel(package, Systems());
            viewModel.ExhaustSystem = viewModel.ExhaustSystems[0];
            viewModel.OutdoorSystem = viewModel.OutdoorSystems[0];
            // A known start value shows that Validate leaves the message unchanged when it passes.
            string message = "untouched";

            // Supply system 3 is in neither list, so each list holds only systems of its own type.
            Assert.Equal(new[] { "1" }, viewModel.ExhaustSystems.ConvertAll(system => system.ID));
            Assert.Equal(new[] { "2" }, viewModel.OutdoorSystems.ConvertAll(system => system.ID));
            Assert.Equal(120.0, package.ExhaustAirflow);
            Assert.Equal(80.0, package.OutdoorAirflow);
            Assert.True(viewModel.IncludesExhaust && viewModel.IncludesOutdoor && viewModel.IncludesRoofInlet);
            Assert.Equal("EX-100", viewModel.ProductCode);
            Assert.Equal("OD-100", viewModel.ProductCodeInlet);
            Assert.True(viewModel.Validate(ref message));
            Assert.Equal("untouched", message);
        }

        [Fact]
        public void Validate_NamesTheFirstMissingEntry()
        {
            var package = new AirDevicePackage() { UserCode = string.Empty };
            package.Devices.Add(Device("dOutdoorType", 80f, "OD-100"));
            var viewModel = new AirDevicePackageViewModel(package, Systems());
            string message = null;

            // The user code and the systems are both missing here, yet only the user code's
            // message comes back, so it is checked first.
            Assert.False(viewModel.Validate(ref message));
            Assert.Equal("User Code is empty.", message);

            viewModel.UserCode = "P2";
            Assert.False(viewModel.Validate(ref message));
            Assert.Equal("System selection missing.", message);

            // Only the outdoor system is set, which is enough because the package has no exhaust
            // device.
            viewModel.OutdoorSystem = viewModel.OutdoorSystems[0];
            Assert.True(viewModel.Validate(ref message));
        }

        [Fact]
        public void MissingVariantsAndCodes_KeepTheStoredAirflowAndGiveEmptyCodes()
        {
            // The preset 55 must survive, because the exhaust device has no variant to read an
            // airflow from. The outdoor variant has no codes, so both code properties come out
            // empty.
            var package = new AirDevicePackage() { ExhaustAirflow = 55.0 };
            package.Devices.Add(new AirDevice() { Class = "dExhaustType" });
            package.Devices.Add(Device("dOutdoorType", 80f, null));

            var viewModel = new AirDevicePackageViewModel(package, Systems());

            Assert.Equal(55.0, package.ExhaustAirflow);
            Assert.Equal(string.Empty, viewModel.ProductCode);
            Assert.Equal(string.Empty, viewModel.ProductCodeInlet);
        }

        [Fact]
        public void AllCodes_ComeFromTheDeviceAndItsSelectedVariant()
        {
            AirDevice device = Device("dSupplyType", 30f, "V-1");
            // The area match ignores case: both "All" and "all" count as ALL here.
            device.ProductCodes.Add(new ProductCode() { Area = "All", Value = "FAMILY" });
            // The variant marked "1" is the second one, at index 1, so its V-2 is returned rather
            // than the first variant's V-1.
            AirDeviceVariant selected = new AirDeviceVariant() { Selected = "1" };
            selected.ProductCodes.Add(new ProductCode() { Area = "all", Value = "V-2" });
            device.Variants.Add(selected);

            Assert.Equal("FAMILY", device.GetAirDeviceProductCodeAll());
            Assert.Equal(1, device.GetSelectedVariantIndex());
            Assert.Equal("V-2", device.GetSelectedVariantProductCodeAll());
            // A device with no codes gives an empty string, not null.
            Assert.Equal(string.Empty, new AirDevice().GetAirDeviceProductCodeAll());
        }
    }
}
