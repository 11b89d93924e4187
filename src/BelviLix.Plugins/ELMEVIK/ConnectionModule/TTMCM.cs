/*
 * Runs insert, update and recalculate operations for shunts through the shared web-page dialog.
 * Each operation serializes its input shunts to XML strings. It then resets the dialog's state,
 * shows the dialog modally and deserializes the XML strings the page returned. Insert and update
 * accept only SUCCESS or WARNING results. Any error shows a message box. When an operation fails
 * or returns nothing, the page is cleared and null is returned.
 */
using BelviLix.Plugins.Models.Shunt;
using BelviLix.Plugins.UI;
using System;
using System.Collections.Generic;
using System.Windows;

namespace BelviLix.Plugins.ELMEVIK.ConnectionModule
{
    public class TTMCM : ShuntDIMSwConnectionModule
    {
        /// <summary>
        /// One view instance serves all operations and stays hidden between them. The version and
        /// application name from the first call set its title.
        /// </summary>
        private static CalcProgramView shuntView;

        public override Shunt StartInsertOperation(Version pluginVersion, string applicationName, PrimaryCircuit primCircuit, SecondaryCircuit secCircuit)
        {
            Shunt insertedShunt = new Shunt();

            try
            {
                string inputXML = GenerateInputXML(pluginVersion, primCircuit, secCircuit);
                
                // Only one input is sent, so the view returns after a single result.
                List<string> inputList = new List<string>();
                inputList.Add(inputXML);

                if (shuntView == null)
                {
                    shuntView = new CalcProgramView(pluginVersion, applicationName);
                }

                // State must be reset before showing, because the view reuses the previous
                // operation's fields otherwise.
                InitShuntSelectionView(inputList, CalcProgramView.OperationModes.Insert);
                // Blocks until the view hides itself after a result, a failure or a user close.
                shuntView.ShowDialog();
                // An empty output list, such as after the user closes the window, skips to
                // returning null without a message.
                if (shuntView.CalcProgOutputList.Count > 0 && !String.IsNullOrEmpty(shuntView.CalcProgOutputList[0]))
                {
                    insertedShunt = XmlSerializeUtils.DeserializeObject<Shunt>(shuntView.CalcProgOutputList[0]);
                    // Only SUCCESS or WARNING results are returned. Any other status is thrown so
                    // the same message box reports it.
                    if (insertedShunt.CalcStatus == CalcStatusCodes.SUCCESS || insertedShunt.CalcStatus == CalcStatusCodes.WARNING)
                    {
                        return insertedShunt;
                    }
                    throw new Exception();
                }
            }
            catch (Exception)
            {
                MessageBox.Show("Shunt data not valid.", "Shunt insert operation", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
            // Reached only on failure or when there is no result. A successful call returns
            // earlier and leaves the page loaded.
            shuntView?.EmptyPage();
            return null;
        }

        public override Shunt StartUpdateOperation(Version pluginVersion, string applicationName, Shunt belvilixShunt)
        {
            // Serialized outside the try, so a failure here reaches the caller instead of the
            // message box.
            string belvilixXML = XmlSerializeUtils.SerializeObject<Shunt>(belvilixShunt);

            List<string> inputList = new List<string>();
            inputList.Add(belvilixXML);

            if (shuntView == null)
            {
                shuntView = new CalcProgramView(pluginVersion, applicationName);
            }

            Shunt updatedShunt = new Shunt();
            InitShuntSelectionView(inputList, CalcProgramView.OperationModes.Update);
            shuntView.ShowDialog();
            try
            {
                if (shuntView.CalcProgOutputList.Count > 0 && !String.IsNullOrEmpty(shuntView.CalcProgOutputList[0]))
                {
                    updatedShunt = XmlSerializeUtils.DeserializeObject<Shunt>(shuntView.CalcProgOutputList[0]);
                    if (updatedShunt.CalcStatus == CalcStatusCodes.SUCCESS || updatedShunt.CalcStatus == CalcStatusCodes.WARNING)
                    {
                        return updatedShunt;
                    }
                    throw new Exception();
                }
            }
            catch (Exception)
            {
                MessageBox.Show("Shunt data not valid.", "Shunt update operation",
                          MessageBoxButton.OK, MessageBoxImage.Hand);
            }
            shuntView?.EmptyPage();
            return null;
        }

        /// <summary>
        /// Shunts are serialized in list order, and the view processes and returns them in that
        /// same order. Unlike insert and update, the result statuses are not checked.
        /// </summary>
        public override List<Shunt> StartRecalculateOperation(Version pluginVersion, string applicationName,
                                                            List<Shunt> belvilixShuntList,
                                                            ref int resCode, ref string resMsg)
        {
            List<Shunt> recalculatedShuntList = new List<Shunt>();
            List<string> inputList = new List<string>();
            
            try
            {
                foreach (var belvilixShunt in belvilixShuntList)
                {
                    inputList.Add(XmlSerializeUtils.SerializeObject<Shunt>(belvilixShunt));
                }

                if (shuntView == null)
                {
                    shuntView = new CalcProgramView(pluginVersion, applicationName);
                }

                InitShuntSelectionView(inputList, CalcProgramView.OperationModes.Recalculate);
                shuntView.ShowDialog();
                // Only the first entry is checked for emptiness. Every entry is then deserialized,
                // and one failure discards all results through the catch.
                if (shuntView.CalcProgOutputList.Count > 0 && !String.IsNullOrEmpty(shuntView.CalcProgOutputList[0]))
                {
                    foreach (string resultXml in shuntView.CalcProgOutputList)
                    {
                        Shunt recalculatedShunt = XmlSerializeUtils.DeserializeObject<Shunt>(resultXml);
                        recalculatedShuntList.Add(recalculatedShunt);
                    }
                    return recalculatedShuntList;
                }
            }
            catch (Exception)
            {
                MessageBox.Show("Shunt data not valid.", "Shunt recalculate operation",
                          MessageBoxButton.OK, MessageBoxImage.Hand);
            }
            shuntView?.EmptyPage();
            return null;
        }

        /// <summary>
        /// Sets the inputs, a fresh output list, index 0 and the mode before navigating, because
        /// the page's load event reads all of them from the view.
        /// </summary>
        private static void InitShuntSelectionView(List<string> inputList, string opMode)
        {
            shuntView.CalcProgInputList = inputList;
            shuntView.CalcProgOutputList = new List<string>();
            shuntView.ShuntIndex = 0;
            shuntView.OperMode = opMode;
            // Recalculation loads a different page than insert and update.
            if (opMode == CalcProgramView.OperationModes.Recalculate)
            {
                shuntView.OpenUrl("https://shuntselect.example/calculate");
            }
            else
            {
                shuntView.OpenUrl("https://shuntselect.example");
            }
        }
    }
}
