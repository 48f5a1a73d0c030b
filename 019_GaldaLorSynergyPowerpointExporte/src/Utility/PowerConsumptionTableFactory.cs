/*
 * Fills a presentation's power-consumption slides from a scenario's storage systems and
 * environmental figures, working from template slides whose table carries a data placeholder.
 * GeneratePowerConsumptionTable clones the template at a running slide position for each system
 * and builds string rows: one per component plus a total. It either fills one slide or pages those
 * rows seven per slide, then does the same per site for the combined calculator using
 * cabinet-grouped rows. Slides whose tables still hold the placeholder are then removed, and a
 * four-column details table compares the combined totals with the preferred cabinet.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Aspose.Slides;
using com.galdalor.pelnevan.synergy.plugin.util.aspose;
using static GaldaLor.Synergy.Data.DM;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.MyPortfolio.Model;

namespace GaldaLor.Synergy.PowerpointExporter.Utility
{
    public class PowerConsumptionTableFactory
    {
        /// <summary>
        /// Combined figures for all systems: its result type, voltage and unit are copied into each
        /// per-system calculator, its rows feed the per-site total slides, and its totals fill the
        /// details table.
        /// </summary>
        private EnvironmentalCalculator totalEnvironmentalCalculator;
        private ScenarioModel scenarioModel;
        /// <summary>
        /// Only read as the sum of SystemCabinets: when that sum is positive, subtotals show
        /// used/limit pairs and cabinet header rows show the cabinet weight.
        /// </summary>
        private List<CabinetPlaceholder> cabinets;
        private AsposeSlidesUtil util;

        public PowerConsumptionTableFactory(EnvironmentalCalculator environmentalSummaryViewModel, ScenarioModel sm, List<CabinetPlaceholder> cabinets)
        {
            totalEnvironmentalCalculator = environmentalSummaryViewModel;
            scenarioModel = sm;
            this.cabinets = cabinets;
            util = AsposeSlidesUtil.Instance;
        }

        public void GeneratePowerConsumptionTable(Presentation pres)
        {
            // Slide position of the template slide that the next clone is taken from; each filled
            // slide advances it, so the next system's slides land after the previous ones and the
            // template moves down ahead of them.
            int counter = 5;

            // Generate Power Consumption Tables for each Storage System.
            foreach (var ss in scenarioModel.StorageSystems)
            {
                var environmentalSummary = GenerateEnvironmentalCalculator(ss);
                // Cloning inserts a copy at the same position and pushes the template one place
                // down, so the copy is filled while the template stays blank for the next system.
                pres.CloneSlide(pres.GetSlideByPosition(counter), counter);
                var toUse = pres.GetSlideByPosition(counter);
                var title = util.FindShape(toUse, "Power_Consumption").TextFrame;
                string sysName = null;
                // Paired controllers are shown as "A/B", and a single controller uses its own
                // name; ElementAt(0) needs at least one controller.
                if (ss.HasTwoControllers)
                {
                    sysName = String.Format("{0}/{1}", ss.Controllers.ElementAt(0).Name, ss.Controllers.ElementAt(1).Name);
                }
                else
                {
                    sysName = String.Format("{0}", ss.Controllers.ElementAt(0).Name);
                }
                // Appends to the template's own title text, so a title T becomes "T for A/B
                // (model)".
                title.Paragraphs[0].Portions[0].Text = string.Format("{0} for {1} ({2})", title.Paragraphs[0].Portions[0].Text, sysName, ss.BoundPlatformIfKnown.PlatformModel);

                List<string[]> dataTable = GetEnvironmentsRows(environmentalSummary.Environmentals.ToList(), false);

                // The split test and the paging both count built table rows (component rows plus
                // the total row), and the paging splits them into ceil(rows / 7) slides.
                if (TooManyRows(dataTable.Count))
                {
                    // The multi-slide path returns how many slides it filled, so the counter moves
                    // past all of them and the unfilled source slide, back to the blank template.
                    counter += HandleMultipleSlidePowerConsumptionTable(pres, toUse, environmentalSummary, sysName, counter, title.Paragraphs[0].Portions[0].Text, dataTable) + 1;
                }
                else
                {
                    CreatePowerConsumptionTable(toUse, environmentalSummary, sysName, dataTable);
                    // One slide was filled, so the counter now points at the blank template again.
                    counter++;
                }
            }

            // Generate Total Power Consumption Table
            pres.CloneSlide(pres.GetSlideByPosition(counter), counter);
            // One slide is cloned for all site groups, and every site below rewrites this same
            // slide's title and table.
            var toUse1 = pres.GetSlideByPosition(counter);
            totalEnvironmentalCalculator.Environmentals.GroupBy(g => g.ComponentSite).ToList()
                .ForEach((siteGroup) =>
                {
                    var title = util.FindShape(toUse1, "Power_Consumption").TextFrame;
                    var titleString = title.Paragraphs[0].Portions[0].Text;
                    // The first site turns title T into "Total T: Site"; later sites find the
                    // colon already there and only swap the text after it, so "Total T: East"
                    // becomes "Total T: West".
                    titleString = titleString.Contains(":") ? titleString.Substring(0, titleString.IndexOf(":") + 1) + " " + siteGroup.Key : String.Format("Total {0}: {1}", titleString, siteGroup.Key);
                    title.Paragraphs[0].Portions[0].Text = titleString;
                    
                    List<string[]> dataTable = GetEnvironmentsRows(siteGroup.ToList(), true);
                    // Estimates the grouped row count from the raw rows; for any non-empty group
                    // the estimate is at least 1 + 2 + 2 + 1 + 1 + 1 = 8, so the multi-slide
                    // branch is the one taken.
                    var countBeforeGrouping = GetEnvironmentsRowsCountAfterGrouping(siteGroup.ToList());
                    
                    if (TooManyRows(countBeforeGrouping))
                        counter += HandleMultipleSlidePowerConsumptionTable(pres, toUse1, totalEnvironmentalCalculator, null, counter, title.Paragraphs[0].Portions[0].Text, dataTable);
                    else
                    {
                        // The combined calculator is used here only for its weight header.
                        CreatePowerConsumptionTable(toUse1, totalEnvironmentalCalculator, null, dataTable);
                        counter++;
                    }                        
                });

            // Runs after all fills, so any slide still holding the data placeholder, such as the
            // leftover template, is dropped before the details table is written.
            RemoveBlankSlides(pres);
            GenerateEnvironmentalDetailsTable(pres);
        }

        private void GenerateEnvironmentalDetailsTable(Presentation pres)
        {
            // With no preferred cabinet, every cabinet column below is left empty.
            EnvCabinetConfigRow cabinetRow = scenarioModel.PreferredCabinet == null ? null : scenarioModel.PreferredCabinet.CabinetModel;

            // Each row holds four cells: total label, total value, cabinet label, cabinet value.
            List<string[]> environmentalDetails = new List<string[]>();
            AddNewEnvironmentalDetailsListItem(environmentalDetails, "Watts:",
                totalEnvironmentalCalculator.TotalWatts.ToString("#0.00"),
                "Cabinet Vendor:",
                 cabinetRow == null ? string.Empty : "GaldaLor");

            AddNewEnvironmentalDetailsListItem(environmentalDetails, "BTU/Hr:",
                totalEnvironmentalCalculator.TotalBTU.ToString("#0.00"),
                "Cabinet Type:",
                cabinetRow == null ? string.Empty : cabinetRow.CabinetName);

            AddNewEnvironmentalDetailsListItem(environmentalDetails, "VA",
                totalEnvironmentalCalculator.TotalVA.ToString("#0.00"),
                "Volts:",
                cabinetRow == null ? string.Empty : cabinetRow.PDULineVoltageDisplay.ToString("#0.00"));
            // When cabinets are counted, the calculator's own total strings are used; otherwise
            // amps, rack units, outlets and weight are summed from its rows here.
            if (cabinets.Sum(c => c.SystemCabinets) > 0)
            {
                AddNewEnvironmentalDetailsListItem(environmentalDetails, "Amps:",
                    totalEnvironmentalCalculator.TotalAmps,
                    "Amps:",
                    cabinetRow == null ? string.Empty : cabinetRow.PDUMaxAmps.ToString("#0.00"));

                AddNewEnvironmentalDetailsListItem(environmentalDetails, "Rack Units:",
                    totalEnvironmentalCalculator.TotalRackUnits,
                    "Rack Units:",
                    cabinetRow == null ? string.Empty : cabinetRow.RackUnits.ToString());

                AddNewEnvironmentalDetailsListItem(environmentalDetails, "Outlets:",
                    totalEnvironmentalCalculator.TotalOutlets,
                    "Outlets:",
                     cabinetRow == null ? string.Empty : cabinetRow.PDUOutlets.ToString());

                AddNewEnvironmentalDetailsListItem(environmentalDetails, "Weight:",
                    String.Format("{0} {1}", totalEnvironmentalCalculator.TotalWeight, totalEnvironmentalCalculator.GetSelectedResultUnitType),
                    "Weight:",
                cabinetRow == null ? string.Empty : String.Format("{0} {1}", totalEnvironmentalCalculator.Environmentals.First().CabinetWeightInSelectedUnit.ToString("#0.00"),
                     totalEnvironmentalCalculator.GetSelectedResultUnitType));
            }
            else
            {
                AddNewEnvironmentalDetailsListItem(environmentalDetails, "Amps:",
                    totalEnvironmentalCalculator.Environmentals.Select(row => row.Amps).Sum().ToString("#0.00"),
                    "Amps:",
                    cabinetRow == null ? string.Empty : cabinetRow.PDUMaxAmps.ToString("#0.00"));

                AddNewEnvironmentalDetailsListItem(environmentalDetails, "Rack Units:",
                    totalEnvironmentalCalculator.Environmentals.Select(row => row.RackUnits).Sum().ToString("#0"),
                    "Rack Units:",
                    cabinetRow == null ? string.Empty : cabinetRow.RackUnits.ToString());

                AddNewEnvironmentalDetailsListItem(environmentalDetails, "Outlets:",
                    totalEnvironmentalCalculator.Environmentals.Select(row => row.Outlets).Sum().ToString("#0.00"),
                    "Outlets:",
                    cabinetRow == null ? string.Empty : cabinetRow.PDUOutlets.ToString());

                AddNewEnvironmentalDetailsListItem(environmentalDetails, "Weight:",
                   String.Format("{0} {1}", totalEnvironmentalCalculator.Environmentals.Select(row => row.Weight).Sum().ToString("#0.00"), totalEnvironmentalCalculator.GetSelectedResultUnitType),
                   "Weight:",
                   cabinetRow == null ? string.Empty : String.Format("{0} {1}", totalEnvironmentalCalculator.Environmentals.First().CabinetWeightInSelectedUnit.ToString("#0.00"),
                    totalEnvironmentalCalculator.GetSelectedResultUnitType));
            }

            // Max weight is converted from the cabinet's own weight unit to the selected result
            // unit before formatting.
            AddNewEnvironmentalDetailsListItem(environmentalDetails, "kWh/year:",
                totalEnvironmentalCalculator.TotalKilowattsPerYear.ToString("#0.00"),
                "Max Weight:",
                cabinetRow == null ? string.Empty : String.Format("{0} {1}", totalEnvironmentalCalculator.GetWeightInSelectedUnit(cabinetRow.CabinetWeightMax, totalEnvironmentalCalculator.PreferredCabinetMaxWeightUnit).ToString("#0.00"), totalEnvironmentalCalculator.GetSelectedResultUnitType));

            var slide = util.FindSlide(pres, "Environmental Details");
            // If no slide has this name, the details table is skipped without error.
            if (slide != null)
                util.SetSlideTableContents(slide, "<_EnvironmentalDetails>", environmentalDetails);
        }

        private void AddNewEnvironmentalDetailsListItem(List<string[]> environmentalDetails, string value1, string value2, string value3, string value4)
        {
            environmentalDetails.Add(new string[] { value1, value2, value3, value4 });
        }

        private void RemoveBlankSlides(Presentation pres)
        {
            int count = pres.Slides.Count;
            // Walks backwards so removing a slide does not shift slides not yet visited; index 0
            // is never checked.
            for (int i = count - 1; i > 0; i--)
            {
                var slide = pres.Slides[i];
                if (slide != null && slide.Shapes != null)
                {
                    foreach (var shape in slide.Shapes)
                    {
                        if (shape is Aspose.Slides.Table)
                        {
                            var table = (shape as Aspose.Slides.Table);
                            if (table != null)
                            {
                                for (int jj = 0; jj < table.RowsNumber; ++jj)
                                {
                                    // Checks the first column of each row; the argument order
                                    // matches FormatTable, where GetCell(9, 0) is column 9 of the
                                    // header row.
                                    var cell = table.GetCell(0, jj);
                                    if (cell != null && cell.TextFrame != null &&
                                           cell.TextFrame.Text.IndexOf("<_PowerConsumptionData>") >= 0)
                                        pres.Slides.Remove(slide);
                                }
                            }
                        }
                    }
                }
            }
             
        }

        private EnvironmentalCalculator GenerateEnvironmentalCalculator(StorageSystem ss)
        {
            // Copies the combined calculator's result type, line voltage and unit so that
            // per-system figures use the same units as the totals.
            return new EnvironmentalCalculator(ss)
            {
                ResultType = totalEnvironmentalCalculator.ResultType,
                LineVoltage = totalEnvironmentalCalculator.LineVoltage,
                ResultUnit = totalEnvironmentalCalculator.ResultUnit
            };
        }

        public void CreatePowerConsumptionTable(Slide s, EnvironmentalCalculator ec, string controllerName, List<string[]> consumptionData)
        {
            // FormatTable runs only when the placeholder table was found and filled.
            var isTableDataSet = util.SetSlideTableContents(s, "<_PowerConsumptionData>", consumptionData);
            if (isTableDataSet)
                FormatTable(s, ec.WeightHeader);
        }

        public int HandleMultipleSlidePowerConsumptionTable(Presentation pres, Slide s, EnvironmentalCalculator ec, string controllerName, int counter, string title, List<string[]> consumptionData)
        {
            // Seven rows per slide: 10 rows give ceil(10 / 7) = 2 slides, holding 7 and then 3.
            var slidesToAdd = (int)Math.Ceiling((double)consumptionData.Count / 7);
            for (var slideIndex = 0; slideIndex < slidesToAdd; slideIndex++)
            {
                // Each pass clones the slide now at counter + slideIndex and fills the copy, so
                // the source slide moves one place down each time and is still unfilled after the
                // loop.
                pres.CloneSlide(pres.GetSlideByPosition(counter + slideIndex), counter + slideIndex);
                var currentSlide = pres.GetSlideByPosition(counter + slideIndex);
                var title2 = util.FindShape(currentSlide, "Power_Consumption").TextFrame;

                // The first page keeps the given title, and later pages append "(Continued...)".
                if (slideIndex == 0)
                    title2.Paragraphs[0].Portions[0].Text = title;
                else
                    title2.Paragraphs[0].Portions[0].Text = String.Format("{0} (Continued...)", title);

                // Takes the next seven rows off the front of consumptionData, so the caller's list
                // is empty after the last page.
                var dataForCurrentSlide = GetRowsToDisplayOnSlide(consumptionData);
                var isTableDataSet = util.SetSlideTableContents(currentSlide, "<_PowerConsumptionData>", dataForCurrentSlide);
                if (isTableDataSet)
                    FormatTable(currentSlide, ec.WeightHeader);
            }


            return slidesToAdd;
        }

        /// <summary>
        /// Scans every table on the slide, so any table there with matching labels is reformatted,
        /// not only the one just filled.
        /// </summary>
        public bool FormatTable(Slide slide, string weightHeaderWithUnit)
        {
            if (slide != null && slide.Shapes != null)
            {
                foreach (var shape in slide.Shapes)
                {
                    if (shape is Aspose.Slides.Table)
                    {
                        var envTable = (shape as Aspose.Slides.Table);
                        // Only an 11-column table whose column 9 header still reads "Weight" gets
                        // the unit-bearing header, so a second call on the same slide leaves that
                        // header alone.
                        if (envTable.ColumnsNumber == 11 && envTable.GetCell(9, 0).TextFrame.Text.Equals("Weight"))
                        {
                            envTable.GetCell(9, 0).TextFrame.Text = weightHeaderWithUnit;
                            foreach (Aspose.Slides.Paragraph paragraphs in envTable.GetCell(9, 0).TextFrame.Paragraphs)
                            {
                                paragraphs.Alignment = Aspose.Slides.TextAlignment.Center;
                                foreach (Aspose.Slides.Portion portion in paragraphs.Portions)
                                {
                                    portion.FontColor = Color.White;
                                    portion.FontHeight = 14;
                                }
                            }
                        }

                        for (int i = 0; i < envTable.RowsNumber; ++i)
                        {
                            var cell = envTable.GetCell(0, i);
                            var key = cell.TextFrame.Text;
                            // Cabinet, site and total rows are bolded by their first-column label,
                            // and "Total (...)" rows keep their cells separate so the sums stay
                            // visible.
                            if (key.Contains("Cabinet") || key.Contains("Site") || key.Contains("Total"))
                            {
                                SetCellsFontToBold(cell);
                                // Cabinet header rows merge columns 0 to 8, leaving the cabinet
                                // weight in column 9 and column 10 visible; site rows span all 11
                                // columns.
                                if (!key.Contains("Total"))
                                    MergeTableCells(envTable, i, key.Contains("Cabinet") ? 9 : 11);
                            }
                            // Separator rows from AddBlankRowAsSeparator are merged across the
                            // full width; "\a" characters are stripped first so such cells test as
                            // empty.
                            if (String.IsNullOrEmpty(key.Replace("\a", string.Empty).Trim()))
                            {
                                MergeTableCells(envTable, i, 11);
                            }
                        }
                    }

                }
            }

            return false;
        }

        private void MergeTableCells(Aspose.Slides.Table envTable, int rowIndex, int cellsCount)
        {
            // Merges column 0 with each later column in turn, so the row ends up as one cell
            // spanning columns 0 to cellsCount - 1.
            for (int jj = 1; jj < cellsCount; ++jj)
            {
                envTable.MergeCells(envTable.GetCell(0, rowIndex), envTable.GetCell(jj, rowIndex));
            }
        }

        private void SetCellsFontToBold(Aspose.Slides.Cell cell)
        {
            // Bolds every portion of the label, so a label with mixed formatting becomes bold
            // throughout.
            foreach (Aspose.Slides.Paragraph paragraph in cell.TextFrame.Paragraphs)
            {
                foreach (Aspose.Slides.Portion portion in paragraph.Portions)
                {
                    portion.FontBold = true;
                }
            }
        }

        /// <summary>
        /// Removes and returns up to seven rows from the front of the list, so repeated calls on
        /// one list yield consecutive slides' rows.
        /// </summary>
        private List<string[]> GetRowsToDisplayOnSlide(List<string[]> list)
        {
            List<string[]> currentList = new List<string[]>();
            for (int i = 0, count = list.Count; i < count && i < 7; ++i)
            {
                currentList.Add(list.ElementAt(0));
                list.RemoveAt(0);
            }
            return currentList;
        }

        private List<string[]> GetEnvironmentsRows(List<Environmental> envList, bool grouping)
        {
            List<string[]> data = new List<string[]>();
            // Grouped mode yields cabinet and site blocks with their own subtotals and no grand
            // total; otherwise one row per component is followed by a plain "Total" row over all
            // rows.
            if (grouping)
            {
                GetEnvRowsGroupByCabinet(envList, data);
            }
            else
            {
                GetEnvRows(envList, data);
                AddTotalRow(data, envList, string.Empty, null);
            }

            return data;
        }

        private void GetEnvRows(List<Environmental> envList, List<string[]> data)
        {
            envList.GroupBy(g => g.Component).ToList()
                .ForEach((componentGroup) =>
                {
                    // With representsTotalRow false, the row is labelled with the component name
                    // only, and a null cabinet gives plain sums with "n/a" for non-positive ones.
                    AddTotalRow(data, componentGroup.ToList(), componentGroup.Key, null, false);
                });
        }

        private void GetEnvRowsGroupByCabinet(List<Environmental> envList, List<string[]> data)
        {
            // With no model there is no selected cabinet, so subtotals show sums without limits.
            var selectedCabinet = totalEnvironmentalCalculator.Model != null ? totalEnvironmentalCalculator.Model.PreferredCabinet : null;
            var sitesCount = envList.GroupBy(g => g.ComponentSite).Count();
            int siteCounter = 0;
            envList.GroupBy(g => g.ComponentSite).ToList()
                .ForEach((siteGroup) =>
                {
                    // The site and cabinet counters let a blank separator follow every block
                    // except the last one at its level.
                    siteCounter++;
                    var cabinetsCount = siteGroup.GroupBy(g => g.CabinetName).Count();
                    int cabinetCounter = 0;
                    siteGroup.ToList().GroupBy(g => g.CabinetName).ToList()
                        .ForEach((cabinetGroup) =>
                        {
                            var key = cabinetGroup.Key;
                            cabinetCounter++;
                            // Adds the cabinet header row, which is skipped when the cabinet name
                            // is empty; its weight comes from the group's first row.
                            AddGroupRowForCabinet(data, key, cabinetGroup.ToList().First().CabinetWeightInSelectedUnit, true);
                            foreach (var row in cabinetGroup)
                            {
                                var newRow = new string[11];
                                newRow[0] = row.Component;
                                newRow[1] = row.ControllerCount.HasValue ? row.ControllerCount.ToString() : string.Empty;
                                newRow[2] = row.Quantity.HasValue ? row.Quantity.ToString() : string.Empty;
                                // Non-positive measures show as "n/a", and missing nullable counts
                                // show as empty.
                                newRow[3] = row.Amps > 0 ? row.Amps.ToString("#0.00") : "n/a";
                                newRow[4] = row.Watts > 0 ? row.Watts.ToString("#0.00") : "n/a";
                                newRow[5] = row.VA > 0 ? row.VA.ToString("#0.00") : "n/a";
                                newRow[6] = row.RackUnits > 0 ? row.RackUnits.ToString("#0") : "n/a";
                                newRow[7] = row.Outlets > 0 ? row.Outlets.ToString("#0") : "n/a";
                                newRow[8] = row.BTU > 0 ? row.BTU.ToString("#0.00") : "n/a";
                                newRow[9] = row.Weight > 0 ? row.Weight.ToString("#0.00") : "n/a";
                                // "#.00" drops the leading zero, so 0.5 shows as ".50" where
                                // "#0.00" would give "0.50".
                                newRow[10] = row.KiloWattsPerYear > 0 ? row.KiloWattsPerYear.ToString("#.00") : "n/a";

                                data.Add(newRow);
                            }
                            // The cabinet subtotal "Total (name)" follows its component rows; an
                            // empty cabinet name gives neither a header nor a subtotal.
                            AddSubTotalRowForGroup(data, cabinetGroup, selectedCabinet);
                            if (cabinetCounter < cabinetsCount)
                                AddBlankRowAsSeparator(data);
                        });

                    // The site subtotal covers every row of the site and comes after all its
                    // cabinet blocks.
                    AddSubTotalRowForGroup(data, siteGroup, selectedCabinet);
                    if (siteCounter < sitesCount)
                        AddBlankRowAsSeparator(data);
                });
        }

        private void AddGroupRowForCabinet(List<string[]> data, string keyName, decimal weight, bool iscabinet)
        {
            if (String.IsNullOrEmpty(keyName))
                return;

            var subTotal = new string[11];
            subTotal[0] = iscabinet ? "Cabinet : " + keyName : "Site : " + keyName;
            subTotal[1] = string.Empty;
            subTotal[2] = string.Empty;
            subTotal[3] = string.Empty;
            subTotal[4] = string.Empty;
            subTotal[5] = string.Empty;
            subTotal[6] = string.Empty;
            subTotal[7] = string.Empty;
            subTotal[8] = string.Empty;

            // Weight shows only when cabinets are counted and the weight is non-zero; otherwise
            // the cell stays empty.
            if (cabinets.Sum(c => c.SystemCabinets) > 0)
            {
                subTotal[9] = weight == 0 ? string.Empty : weight.ToString("#0.00");
            }
            else
            {
                subTotal[9] = string.Empty;
            }
            subTotal[10] = string.Empty;

            data.Add(subTotal);
        }

        private void AddBlankRowAsSeparator(List<string[]> data)
        {
            // Eleven empty strings, which FormatTable recognizes and merges into one full-width
            // row.
            var blankRow = new string[11];
            for (int ii = 0; ii < 11; ++ii)
                blankRow[ii] = string.Empty;

            data.Add(blankRow);
        }

        private void AddSubTotalRowForGroup(List<string[]> data, IGrouping<string, Environmental> group, CabinetInformation selectedCabinet)
        {
            // Groups with an empty key add no subtotal.
            if (String.IsNullOrEmpty(group.Key))
                return;

            AddTotalRow(data, group.ToList(), group.Key, selectedCabinet, true);
        }

        private void AddTotalRow(List<string[]> data, List<Environmental> list, string keyName, CabinetInformation selectedCabinet, bool representsTotalRow = true)
        {
            // numCabinets scales every cabinet limit, and the empty cabinet weight, for this
            // group.
            var numCabinets = totalEnvironmentalCalculator.GetCabinetsCount(list);
            // Empty cabinet weight counts only when a cabinet is selected; it is taken from the
            // first row, so the list must then be non-empty.
            var cabinetWeight = selectedCabinet == null ? 0 : list.First().CabinetWeightInSelectedUnit * numCabinets;

            var cabinetTotalRow = new string[11];
            // Labels: "Total" for an empty key, "Total (key)" for a subtotal, or the bare key for
            // a component row.
            cabinetTotalRow[0] = representsTotalRow ? String.IsNullOrEmpty(keyName) ? "Total" : "Total (" + keyName + ")" : keyName;
            // The nullable Sum skips nulls, so a list whose counts are all missing gives "0".
            cabinetTotalRow[1] = list.Select(row => row.ControllerCount).Sum().ToString();
            cabinetTotalRow[2] = list.Select(row => row.Quantity).Sum().ToString();
            cabinetTotalRow[4] = list.Select(row => row.Watts).Sum() > 0 ? list.Select(row => row.Watts).Sum().ToString("#0.00") : "n/a";
            cabinetTotalRow[5] = list.Select(row => row.VA).Sum() > 0 ? list.Select(row => row.VA).Sum().ToString("#0.00") : "n/a";
            cabinetTotalRow[8] = list.Select(row => row.BTU).Sum() > 0 ? list.Select(row => row.BTU).Sum().ToString("#0.00") : "n/a";
            cabinetTotalRow[10] = list.Select(row => row.KiloWattsPerYear).Sum() > 0 ? list.Select(row => row.KiloWattsPerYear).Sum().ToString("#.00") : "n/a";

            // Without a selected cabinet or counted cabinets, limit columns show plain sums;
            // otherwise they show "used / limit".
            if (selectedCabinet == null || cabinets.Sum(c => c.SystemCabinets) == 0)
            {
                cabinetTotalRow[3] = list.Select(row => row.Amps).Sum() > 0 ? list.Select(row => row.Amps).Sum().ToString("#0.00") : "n/a";
                cabinetTotalRow[6] = list.Select(row => row.RackUnits).Sum() > 0 ? list.Select(row => row.RackUnits).Sum().ToString("#0") : "n/a";
                cabinetTotalRow[7] = list.Select(row => row.Outlets).Sum() > 0 ? list.Select(row => row.Outlets).Sum().ToString("#0") : "n/a";
                cabinetTotalRow[9] = list.Select(row => row.Weight).Sum() > 0 ? list.Select(row => row.Weight).Sum().ToString("#0.00") : "n/a";
            }
            else
            {
                // For example, 12.5 amps with a 30-amp cabinet and numCabinets 2 shows "12.50 /
                // 60.00".
                cabinetTotalRow[3] = list.Select(row => row.Amps).Sum().ToString("#0.00") + " / " + (selectedCabinet.Amps * numCabinets).ToString("#0.00");
                cabinetTotalRow[6] = list.Select(row => row.RackUnits).Sum().ToString("#0") + " / " + (selectedCabinet.RackUnits * numCabinets);
                cabinetTotalRow[7] = list.Select(row => row.Outlets).Sum().ToString("#0") + " / " + (selectedCabinet.Outlets * numCabinets).ToString("#0");
                // Weight adds the empty cabinets to the equipment: 100 plus a cabinet weight of 50
                // times 2 gives "200.00", followed by the max cabinet weight times 2.
                cabinetTotalRow[9] = (list.Select(row => row.Weight).Sum() + cabinetWeight).ToString("#0.00") + " / " + (list.First().CabinetMaxWeightInSelectedUnit * numCabinets).ToString("#0.00");
            }

            data.Add(cabinetTotalRow);
        }

        private bool TooManyRows(int rows)
        {
            // Seven is the per-slide row count used by the paging, so exactly seven rows still fit
            // on one slide.
            if (rows > 7)
                return true;

            return false;
        }

        /// <summary>
        /// Counts the number of rows on Power Consumption table if we grouped by site and cabinet (two layers of grouping)
        /// </summary>
        private int GetEnvironmentsRowsCountAfterGrouping(List<Environmental> list)
        {
            // Each site and cabinet is counted twice, then one less of each is added, plus one;
            // for example 5 rows, 1 site and 2 cabinets give 5 + 2 + 4 + 1 + 3 + 1 = 16.
            var sitesCount = list.GroupBy(g => g.ComponentSite).Count() * 2;
            var cabinetsCount = list.GroupBy(g => g.CabinetName).Count() * 2;

            var sitesSubtotalsCount = sitesCount - 1;
            var cabinetsSubtotalCount = cabinetsCount - 1;

            return list.Count + sitesCount + cabinetsCount +
                sitesSubtotalsCount + cabinetsSubtotalCount + 1;
        }
    }
}
