using System.Windows.Forms;


namespace com.galdalor.pelnevan.synergy.plugins.greenVisualizer {
    /// <summary>
    /// Process-wide access point to the shared data manager and its product, cabinet and power
    /// specs tables.
    /// </summary>
    public class SynergyDataManager {

        private GaldaLor.Synergy.Data.DM myDM;
        private static object lckInstance = new object();
        private static object lckLog = new object();
        /// <summary>
        /// Created on the first read of getInstance and kept for the life of the process.
        /// </summary>
        private static SynergyDataManager smlInstance = null;

        public static SynergyDataManager getInstance {
            get {
                // Locking every read keeps the creation to a single instance even when several
                // threads ask at once.
                lock (lckInstance) {
                    if (smlInstance == null) {
                        smlInstance = new SynergyDataManager();
                    }
                    return smlInstance;
                }
            }
        }

        private SynergyDataManager() {
            // Holds the reference taken at construction, so later changes to the loader's
            // DataManager are not seen here.
            myDM = GaldaLor.Synergy.Data.LazyDataManagerLoader.DataManager;
        }
        /// <summary>
        /// Returns the data manager.
        /// </summary>
        /// <returns>GaldaLor.Synergy.Data.DM</returns>
        public GaldaLor.Synergy.Data.DM getDM() {
            return myDM;
        }

        /// <summary>
        /// Returns a data table of all cabinets.
        /// </summary>
        /// <returns>GaldaLor.Synergy.Data.DM.EnvCabinetConfigDataTable</returns>
        public GaldaLor.Synergy.Data.DM.EnvCabinetConfigDataTable getCabinets() {
            return myDM.EnvCabinetConfig;
        }

        /// <summary>
        /// Returns all products as a data table.
        /// </summary>
        /// <returns>GaldaLor.Synergy.Data.DM.EnvProductConfigDataTable</returns>
        public GaldaLor.Synergy.Data.DM.EnvProductConfigDataTable getProducts() {
            return myDM.EnvProductConfig;
        }

        /// <summary>
        /// Returns a row containing power specs by product id and line volts.
        /// </summary>
        /// <param name="productId"></param>
        /// <param name="LineVoltageActual"></param>
        /// <returns>GaldaLor.Synergy.Data.DM.EnvProductConfigPowerSpecsRow</returns>
        public GaldaLor.Synergy.Data.DM.EnvProductConfigPowerSpecsRow getProductSpecByActualVolts(int productId, long LineVoltageActual) {
            GaldaLor.Synergy.Data.DM.EnvProductConfigPowerSpecsRow thisModelSpecs = null;
            // The filter is built by concatenation; int and long format without separators in most
            // cultures, so the expression stays valid for DataTable.Select.
            if (myDM.EnvProductConfigPowerSpecs.Select("EnvProductConfigId = " + productId + " And LineVoltageActual = " + LineVoltageActual).Length > 0) {
                // Select runs a second time to fetch the row; if several rows share the id and
                // voltage, only the first in Select order is returned.
                thisModelSpecs = (GaldaLor.Synergy.Data.DM.EnvProductConfigPowerSpecsRow)myDM.EnvProductConfigPowerSpecs.Select("EnvProductConfigId = " + productId + " And LineVoltageActual = " + LineVoltageActual)[0];
            }
            // Null when the product has no row for that exact voltage; callers must check.
            return thisModelSpecs;
        }

        /// <summary>
        /// Returns the power specs whose voltage range contains the given voltage,
        /// or a zeroed copy of the product's first power specs row if none does.
        /// </summary>
        /// <param name="productId"></param>
        /// <param name="CabinetVolts"></param>
        /// <returns>GaldaLor.Synergy.Data.DM.EnvProductConfigPowerSpecsRow</returns>
        public GaldaLor.Synergy.Data.DM.EnvProductConfigPowerSpecsRow getProductSpecByVoltsMaxAndMin(int productId, long CabinetVolts) {
            GaldaLor.Synergy.Data.DM.EnvProductConfigPowerSpecsRow thisModelSpecs = null;
            // Both bounds are inclusive, so a voltage equal to LineVoltageMin or LineVoltageMax
            // matches. For example, with Min 100 and Max 240, 240 finds the row.
            if (myDM.EnvProductConfigPowerSpecs.Select("EnvProductConfigId = " + productId + " And LineVoltageMin <= " + CabinetVolts + " And LineVoltageMax >= " + CabinetVolts).Length > 0) {
                thisModelSpecs = (GaldaLor.Synergy.Data.DM.EnvProductConfigPowerSpecsRow)myDM.EnvProductConfigPowerSpecs.Select("EnvProductConfigId = " + productId + " And LineVoltageMin <= " + CabinetVolts + " And LineVoltageMax >= " + CabinetVolts)[0];
            }
            if (thisModelSpecs == null) {
                // Throws IndexOutOfRangeException when the product has no power specs row at all.
                GaldaLor.Synergy.Data.DM.EnvProductConfigPowerSpecsRow firstSpecs = (GaldaLor.Synergy.Data.DM.EnvProductConfigPowerSpecsRow)myDM.EnvProductConfigPowerSpecs.Select("EnvProductConfigId = " + productId)[0];
                // The new row is not added to the table, so the zeroed values below never change
                // stored data.
                thisModelSpecs = myDM.EnvProductConfigPowerSpecs.NewEnvProductConfigPowerSpecsRow();
                // Copying ItemArray keeps the ids and other columns of the first row, and only the
                // power figures are zeroed after it.
                thisModelSpecs.ItemArray = firstSpecs.ItemArray;
                thisModelSpecs.AmpsTypical = 0;
                thisModelSpecs.AmpsWorst = 0;
                thisModelSpecs.BtusPerHourTypical = 0;
                thisModelSpecs.BtusPerHourWorst = 0;
                thisModelSpecs.InrushPeakAmps = 0;
                thisModelSpecs.LineVoltageActual = 0;
                thisModelSpecs.LineVoltageMax = 0;
                thisModelSpecs.LineVoltageMin = 0;
                thisModelSpecs.WattsTypical = 0;
                // Every power and voltage figure is zero, so sums over such rows count the product
                // as drawing nothing.
                thisModelSpecs.WattsWorst = 0;
            }
            return thisModelSpecs;
        }

        /// <summary>
        /// Returns the first power specs row of a product.
        /// </summary>
        /// <param name="productId"></param>
        /// <returns></returns>
        public object getFirstRowByProductId(int productId) {
            // Throws IndexOutOfRangeException when the product has no power specs row; the result
            // is typed as object, so callers must cast it.
            return myDM.EnvProductConfigPowerSpecs.Select("EnvProductConfigId = " + productId)[0];
        }
    }
}
