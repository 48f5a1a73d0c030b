namespace GaldaLor.Synergy.PowerpointExporter.Utility
{
    using GaldaLor.Synergy.Model.Things;
    using GaldaLor.Synergy.MyPortfolio.Model;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    // Aspose slide imports
    using Aspose.Slides;

    using com.galdalor.pelnevan.synergy.plugin.util.aspose;

    /// <summary>
    /// Power consumption table factory.
    /// </summary>
    public class PowerConsumptionTableFactory
    {
        /// <summary>
        /// The maximum number of table rows on one slide.
        /// </summary>
        private const int ROWS_PER_SLIDE = 8;

        /// <summary>
        /// The total environmental data
        /// </summary>
        private EnvironmentalCalculator totalEnvironmentalCalculator;

        /// <summary>
        /// The scenario that the data came from.
        /// </summary>
        private ScenarioModel scenarioModel;

        /// <summary>
        /// The cabinets that are on the slide.
        /// </summary>
        private List<CabinetPlaceholder> cabinets;

        /// <summary>
        /// The AsposeSlidesUtil .
        /// </summary>
        private AsposeSlidesUtil util;

        /// <summary>
        /// Initializes a new instance of the <see cref="PowerConsumptionTableFactory"/> class.
        /// </summary>
        /// <param name="environmentalSummaryViewModel">The environmental summary view model.</param>
        /// <param name="sm">The scenario model.</param>
        /// <param name="cabinets">The cabinets on the slide.</param>
        public PowerConsumptionTableFactory(EnvironmentalCalculator environmentalSummaryViewModel, ScenarioModel sm, List<CabinetPlaceholder> cabinets)
        {
            this.totalEnvironmentalCalculator = environmentalSummaryViewModel;
            this.scenarioModel = sm;
            this.cabinets = cabinets;
            this.util = AsposeSlidesUtil.Instance;
        }

        /// <summary>
        /// Generates the power consumption tables.
        /// </summary>
        /// <param name="pres">The presentation to mess with.</param>
        public void GeneratePowerConsumptionTable(Presentation pres) 
        {
            // Tales section
            int currentSlide = 4;

            // Loops for every storage system
            foreach (StorageSystem ss in this.scenarioModel.StorageSystems)
            {
                // Genereate the Environmentals
                EnvironmentalCalculator ec = this.GenerateEnvironmentalCalculator(ss);

                // Clone the slide
                pres.CloneSlide(pres.GetSlideByPosition(currentSlide), currentSlide);
                // The clone is inserted at the current position, so the template moves down one
                // slot. All later positions count from this point.
                Slide s = pres.GetSlideByPosition(currentSlide);
                TextFrame tx = this.util.FindShape(s, "Power_Consumption").TextFrame;

                // Add platform info
                string name;
                if (ss.HasTwoControllers)  
                {
                    name = string.Format("{0}/{1}", ss.Controllers.ElementAt(0).Name, ss.Controllers.ElementAt(1).Name);
                }
                else
                {
                    name = string.Format("{0}", ss.Controllers.ElementAt(0).Name);
                }

                // The existing title is prefixed as "Title for ctrlA/ctrlB (Model)". This full
                // string is then passed on as the title for any continuation slides.
                tx.Paragraphs[0].Portions[0].Text = string.Format("{0} for {1} ({2})", tx.Paragraphs[0].Portions[0].Text, name, ss.BoundPlatformIfKnown.PlatformModel);

                // Check to see if we need to actually do page breaks
                if (this.TooManyRows(ec.Environmentals.ToList().Count))
                {
                    // The multi-slide path clones from the freshly filled slide. Its return value
                    // is the number of slides kept, and the slide s that was cloned from ends up
                    // one past them.
                    currentSlide += this.HandleMultipleSlidePowerConsumptionTable(pres, s, ec, name, currentSlide, tx.Paragraphs[0].Portions[0].Text);
                }
                else
                {
                    // Do single slide table
                    this.CreatePowerConsumptionTable(s, ec, name);
                    // The single-slide path fills the copy in place and advances past it, leaving
                    // the template next in line.
                    currentSlide++;
                }
            }

            // Clone the slide
            pres.CloneSlide(pres.GetSlideByPosition(currentSlide), currentSlide);
            // After the per-system tables, the template slide is cloned once more for the
            // scenario-wide totals.
            Slide sz = pres.GetSlideByPosition(currentSlide);
            TextFrame txx = this.util.FindShape(sz, "Power_Consumption").TextFrame;

            txx.Paragraphs[0].Portions[0].Text = string.Format("Total {0}", txx.Paragraphs[0].Portions[0].Text);
            if (this.TooManyRows(this.totalEnvironmentalCalculator.Environmentals.ToList().Count))
            {
                // A null controller name makes the totals use the sum of all placed cabinets
                // instead of one system's cabinets.
                currentSlide += this.HandleMultipleSlidePowerConsumptionTable(pres, sz, this.totalEnvironmentalCalculator, null, currentSlide, txx.Paragraphs[0].Portions[0].Text);
            }
            else
            {
                // Do single slide table
                this.CreatePowerConsumptionTable(sz, this.totalEnvironmentalCalculator, null);
                currentSlide++;
            }

            // Get rid of the last slide
            pres.Slides.Remove(pres.GetSlideByPosition(currentSlide));
        }

        /// <summary>
        /// Generates a generic Environmental Calculator storage system, also copies settings from the main one.
        /// </summary>
        /// <param name="ss">The storagesystem to generate the calculator with.</param>
        /// <returns>An Environmental Calculator, based of the main one, with chosen storage system.</returns>
        private EnvironmentalCalculator GenerateEnvironmentalCalculator(StorageSystem ss)
        {
            // A new calculator is built for the single system, but it copies the result type,
            // voltage and unit. This keeps its figures and units consistent with the totals table.
            EnvironmentalCalculator output = new EnvironmentalCalculator(ss)
            {
                ResultType = this.totalEnvironmentalCalculator.ResultType,
                LineVoltage = this.totalEnvironmentalCalculator.LineVoltage,
                ResultUnit = this.totalEnvironmentalCalculator.ResultUnit
            };

            return output;
        }

        /// <summary>
        /// Creates the power consumption table for the single element table.
        /// </summary>
        /// <param name="s">The slide to format for.</param>
        /// <param name="ec">The global calcuator.</param>
        /// <param name="controllerName">The name of the controller we are printing for, null if something went wrong.</param>
        public void CreatePowerConsumptionTable(Slide s, EnvironmentalCalculator ec, string controllerName) 
        {
            List<string[]> consumptionData = new List<string[]>();
            List<Environmental> eList = ec.Environmentals.ToList();

            this.AddEnvironmentals(consumptionData, eList);
            if (controllerName == null)
            {
                this.AddTotals(consumptionData, ec, this.TotalCabinets());
            }
            else
            {
                // FindCabinet returns null when no placeholder has this exact name. The name is
                // the controller label built above, and a null match throws here.
                this.AddTotals(consumptionData, ec, this.FindCabinet(controllerName).SystemCabinets);
            }

            this.util.SetSlideTableContents(s, "<_PowerConsumptionData>", consumptionData);
        }

        /// <summary>
        /// Creates the power consumption table for when we need to do multiple slides.
        /// </summary>
        /// <param name="pres">The pres to add slides to.</param>
        /// <param name="s">The slides to format.</param>
        /// <param name="ec">The global enviornment calculator.</param>
        /// <param name="controllerName">The controller name we are formatting for, null if the controller name could not be found.</param>
        /// <param name="counter">The counter number to add slides.</param>
        /// <param name="title">The title of the original slide to format for.</param>
        /// <returns>The amount of slides we added.</returns>
        public int HandleMultipleSlidePowerConsumptionTable(Presentation pres, Slide s, EnvironmentalCalculator ec, string controllerName, int counter, string title) 
        {
            List<string[]> consumptionData = new List<string[]>();
            List<Environmental> eList = ec.Environmentals.ToList();

            // Do multiple slides
            int iterations = (int)Math.Ceiling(eList.Count / (double)ROWS_PER_SLIDE);
            for (int i = 0; i < iterations; i++)
            {
                // Clone slide a bunch
                pres.CloneSlide(pres.GetSlideByPosition(counter + i), counter + i);
                Slide sx = pres.GetSlideByPosition(counter + i);
                TextFrame tx = this.util.FindShape(sx, "Power_Consumption").TextFrame;

                // Title
                if (i == 0)
                {
                    tx.Paragraphs[0].Portions[0].Text = title;
                }
                else
                {
                    tx.Paragraphs[0].Portions[0].Text = string.Format("{0} (Continued...)", title);
                }

                // Generate sublist
                List<Environmental> envlist = this.GetToUse(eList);

                // Do Slide
                this.AddEnvironmentals(consumptionData, envlist);
                // Totals go only onto the last slide, after its final rows. Cabinet rows can push
                // that slide past 8 rows.
                if (i == (iterations - 1))
                {
                    // Add the totals on the last one
                    if (controllerName == null)
                    {
                        this.AddTotals(consumptionData, ec, this.TotalCabinets());
                    }
                    else
                    {
                        this.AddTotals(consumptionData, ec, this.FindCabinet(controllerName).SystemCabinets);
                    }
                }

                // Set Table, clear list for reuse.
                this.util.SetSlideTableContents(sx, "<_PowerConsumptionData>", consumptionData);
                // The buffer is shared across slides and cleared after each table is set, so rows
                // do not repeat on later slides.
                consumptionData.Clear();
            }

            // Delete the last slide
            pres.Slides.Remove(pres.GetSlideByPosition(counter + iterations));

            return iterations;
        }

        /// <summary>
        /// Gets the to use list to format in the tables.
        /// </summary>
        /// <param name="list">The list of items.</param>
        /// <returns>The list of rows that we need to render.</returns>
        private List<Environmental> GetToUse(List<Environmental> list)
        {
            List<Environmental> retList = new List<Environmental>();

            // count is fixed before the loop, so taking at most 8 items from the front is still
            // correct even though RemoveAt shrinks the list.
            for (int i = 0, count = list.Count; i < count && i < ROWS_PER_SLIDE; i++)
            {
                retList.Add(list.ElementAt(0));
                list.RemoveAt(0);
            }

            return retList;
        }

        /// <summary>
        /// Adds the environmentals to the slide consumption data.
        /// </summary>
        /// <param name="data">The display data.</param>
        /// <param name="list">The list of storagesystems.</param>
        private void AddEnvironmentals(List<string[]> data, List<Environmental> list) 
        {
            // Block
            foreach (Environmental e in list)
            {
                string[] strarray = new string[11];

                strarray[0] = e.Component;
                strarray[1] = e.ControllerCount.HasValue ? e.ControllerCount.ToString() : string.Empty;
                strarray[2] = e.Quantity.ToString();
                // Zero or negative values show "n/a" rather than 0. The "n0" format groups
                // thousands without decimals, so 1234.6 becomes "1,235".
                strarray[3] = e.Amps > 0 ? e.Amps.ToString("n0") : "n/a";
                strarray[4] = e.Watts > 0 ? e.Watts.ToString("n0") : "n/a";
                strarray[5] = e.VA > 0 ? e.VA.ToString("n0") : "n/a";
                strarray[6] = e.RackUnits > 0 ? e.RackUnits.ToString("n0") : "n/a";
                strarray[7] = e.Outlets > 0 ? e.Outlets.ToString("n0") : "n/a";
                strarray[8] = e.BTU > 0 ? e.BTU.ToString("n0") : "n/a";
                strarray[9] = e.Weight > 0 ? string.Format("{0} {1}", e.Weight, this.totalEnvironmentalCalculator.GetSelectedResultUnitType) : "n/a";
                // The "#.00" format prints 0.5 as ".50", with no leading zero.
                strarray[10] = e.KiloWattsPerYear > 0 ? e.KiloWattsPerYear.ToString("#.00") : "n/a";

                data.Add(strarray);
            }
        }

        /// <summary>
        /// Adds the totals of the system to the power consumption data.
        /// </summary>
        /// <param name="data">The list of data to display.</param>
        /// <param name="ec">The global environmental calculator.</param>
        /// <param name="cabNum">The number of cabinets.</param>
        private void AddTotals(List<string[]> data, EnvironmentalCalculator ec, int cabNum) 
        {
            double cabweight = 0.0;
            // With zero cabinets, no cabinet row is added and cabweight stays 0, so the total
            // weight is unchanged.
            if (this.DoAddCabs(cabNum))
            {
                cabweight = this.AddCabinets(data, cabNum);
            }

            string[] strarray = new string[11];

            strarray[0] = "Total: ";
            strarray[1] = ec.TotalControllerCount.ToString();
            // The quantity includes the cabinets as items. For example, 10 components and 2
            // cabinets give 12.
            strarray[2] = (ec.TotalQuantity + cabNum).ToString();
            strarray[3] = ec.TotalAmps;
            strarray[4] = ec.TotalWatts.ToString("n0");
            strarray[5] = ec.TotalVA.ToString("n0");
            strarray[6] = ec.TotalRackUnits;
            strarray[7] = ec.TotalOutlets;
            strarray[8] = ec.TotalBTU.ToString("n0");
            decimal totalWeight;
            // Cabinet weight is added only when TotalWeight parses as a decimal. Otherwise the
            // text is shown as is, without the cabinets.
            string weight = decimal.TryParse(ec.TotalWeight, out totalWeight) ? (totalWeight + (decimal)cabweight).ToString() : ec.TotalWeight;
            strarray[9] = string.Format("{0} {1}", weight, ec.GetSelectedResultUnitType);
            strarray[10] = ec.TotalKilowattsPerYear.ToString("#.00");

            data.Add(strarray);
        }

        /// <summary>
        /// Checks if the user wants to have the cab weight represented.
        /// </summary>
        /// <param name="cabs">The amount of cabinets to add.</param>
        /// <returns>True if the user chooses to add cabinets.</returns>
        private bool DoAddCabs(int cabs) 
        {
            if (cabs == 0)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// If there are too many rows to be printed on one page.
        /// </summary>
        /// <param name="rows">The amount of rows to print</param>
        /// <returns>If we need to print on more than one page</returns>
        private bool TooManyRows(int rows) 
        {
            if (rows > ROWS_PER_SLIDE)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Adds the cabinets to the bom.
        /// </summary>
        /// <param name="consumptionData">The data to write to the slide for consumption.</param>
        /// <param name="cabNum">The amount of cabinets to place.</param>
        /// <returns>The cab weight.</returns>
        private double AddCabinets(List<string[]> consumptionData, int cabNum) 
        {
            // Add in cabinet weight
            var cabweight = 0.0;
            // Only the "Lb" and "Kg" unit strings get a weight. Any other unit leaves the cabinet
            // weight at 0. For example, 3 cabinets in Lb weigh 3 × 338.2 = 1014.6.
            switch (this.totalEnvironmentalCalculator.GetSelectedResultUnitType)
            {
                case "Lb":
                    cabweight = cabNum * 338.2;
                    break;
                case "Kg":
                    cabweight = cabNum * 153.40;
                    break;
            }

            string[] strarray = new string[11];
            strarray[0] = "Cabinets";
            strarray[1] = string.Empty;
            strarray[2] = cabNum.ToString();
            strarray[3] = string.Empty;
            strarray[4] = string.Empty;
            strarray[5] = string.Empty;
            strarray[6] = string.Empty;
            strarray[7] = string.Empty;
            strarray[8] = string.Empty;
            strarray[9] = string.Format("{0} {1}", cabweight, this.totalEnvironmentalCalculator.GetSelectedResultUnitType);
            strarray[10] = string.Empty;
            consumptionData.Add(strarray);

            return cabweight;
        }

        /// <summary>
        /// Finds the cabinet with the matching name by the user.
        /// </summary>
        /// <param name="name">The name of the cabinet to search for.</param>
        /// <returns>The cabinet placeholder we use to search for.</returns>
        private CabinetPlaceholder FindCabinet(string name) 
        {
            foreach (CabinetPlaceholder cp in this.cabinets)
            {
                // Equals is an exact, case-sensitive match, and only the first matching
                // placeholder is used.
                if (cp.Name.Equals(name))
                {
                    return cp;
                }
            }

            return null;
        }

        /// <summary>
        /// Gets the total cabinets placed.
        /// </summary>
        /// <returns>The total cabinets placed.</returns>
        private int TotalCabinets() 
        {
            int total = 0;

            foreach (CabinetPlaceholder cp in this.cabinets)
            {
                total += cp.SystemCabinets;
            }

            return total;
        }
    }
}
