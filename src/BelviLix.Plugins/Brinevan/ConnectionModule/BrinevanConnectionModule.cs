/*
 * Runs the insert flow for an air device: a browser window returns XML, which is deserialized into
 * an AirDevice and validated, then a second dialog collects a user code and airflow for the
 * selected variant. The returned device carries those two edited values on the first variant whose
 * Selected is "1". Any failed check or exception inside the flow shows one error message and
 * yields null, while cancelling either dialog yields null with no message.
 */
using System;
using BelviLix.Plugins.Models.Ventilation;
using System.Windows;
using BelviLix.Plugins.UI;

namespace BelviLix.Plugins.Brinevan.ConnectionModule
{
    public class BrinevanConnectionModule : VentilationDIMSwConnectionModule
    {
        public override AirDevice StartInsertOperation(string pluginVersion_, string applicationName_)
        {
            try
            {
                var brinevanView = new BrinevanView(applicationName_, pluginVersion_);
                // ShowDialog returns true only after the page's InsertProduct callback closed the
                // view; any other close skips to returning null.
                if (true == brinevanView.ShowDialog())
                {
                    var result = XmlSerializeUtils.DeserializeObject<AirDevice>(brinevanView.BrinevanOutput);
                    // All four conditions must hold or the else branch throws; the null check on
                    // WebLinks makes a missing list fail here instead of inside Exists.
                    if ( result != null &&
                        result.ProductCodes.Exists(prodCode => prodCode.Area == "ALL") &&
                        result.WebLinks != null && result.WebLinks.Exists(webLink => webLink.MarketArea == "ALL") &&
                        result.Variants.Exists(variant => variant.Selected == "1") &&
                        result.Variants.Exists(variant => variant.ProductCodes.Exists(prodCode => prodCode.Area == "ALL")))
                    {
                        // Without device-level dimension data, every variant must carry its own
                        // with Function 10 or 110, and a single variant failing aborts the whole
                        // insert.
                        if (result.AirDeviceDimData == null)
                        {
                            foreach (var variant in result.Variants)
                            {
                                if (variant.AirDeviceDimData == null)
                                {
                                    throw new Exception();
                                }
                                else if (variant.AirDeviceDimData.Function != 10 && variant.AirDeviceDimData.Function != 110)
                                {
                                    throw new Exception();
                                }
                            }
                        }


                        // Cannot be -1 because the check above already required a variant with
                        // Selected "1"; when several match, the first is used.
                        int index = result.Variants.FindIndex(variant => variant.Selected == "1");

                        // The selected variant's airflow seeds the dialog, and the edited values
                        // overwrite it only on confirmation.
                        var insertDialog = new InsertDialog(applicationName_, result.Variants[index].AirFlow);
                        if (true == insertDialog.ShowDialog())
                        {
                            result.Variants[index].UserCode = insertDialog.UserCode;
                            result.Variants[index].AirFlow = insertDialog.AirFlow;                            

                            return result;
                        }
                    }
                    else
                    {
                        throw new Exception();
                    }
                }
            }
            catch(Exception ex_)
            {
                // Every failure ends here with the same message, and the exception detail is
                // discarded.
                MessageBox.Show("Incorrect air device data.", "Air device insert operation", MessageBoxButton.OK, MessageBoxImage.Hand);
            }

            return null;
        }
    }
}
