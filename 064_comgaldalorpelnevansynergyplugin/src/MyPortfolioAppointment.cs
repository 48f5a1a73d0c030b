using System;

namespace com.galdalor.pelnevan.synergy.pluginAPI
{
    /// <summary>
    /// Appointment Node for My Portfolio
    /// </summary>
    /// <remarks></remarks>
    public class MyPortfolioAppointment : MyPortfolioAnnotation
    {
        /// <summary>
        /// XML Tag name for the appointment node
        /// </summary>
        /// <remarks></remarks>
        internal const string XML_TAG_NAME = "Appointment";

        /// <summary>
        /// Tag indicating a child node is for the Appointment date
        /// </summary>
        /// <remarks></remarks>
        internal const string MP_DATA_APPT_DATE_TYPE = "appointment.date";

        /// <summary>
        /// Tage indicating a child node is for the Appointment remind flag
        /// </summary>
        /// <remarks></remarks>
        internal const string MP_DATA_APPT_REMIND_TYPE = "appointment.remindMe";

        /// <summary>
        /// False while the child nodes are being created, True after init
        /// </summary>
        /// <remarks></remarks>
        private bool bInitDone;
        /// <summary>
        /// Constructor.  Initializes some basic properties.
        /// </summary>
        /// <remarks></remarks>
        public MyPortfolioAppointment(MyPortfolioNode nodeParent)
            : base(nodeParent, XML_TAG_NAME, 20)
        {
            // Must be cleared before the createDataNode calls, because AllowChildren reads this
            // flag.
            this.bInitDone = false; // allow children until the child data nodes are created

            DateTime now = DateTime.Now;

            // The node keeps two strings: the ToBinary value, which the DateTime getter parses
            // back, and a display string that is never parsed. ToBinary keeps the DateTimeKind, so
            // FromBinary returns the same instant.
            createDataNode(MP_DATA_APPT_DATE_TYPE, 20, "Date", this.formatDateString(now), now.ToBinary().ToString(), false);
            createDataNode(MP_DATA_APPT_REMIND_TYPE, 23, "RemindMe", bool.FalseString, null, false);

            this.bInitDone = true;
        }

        /// <summary>
        /// This note does not allow children directly. (thus you cannot add data to this folder)
        /// </summary>
        /// <value></value>
        /// <remarks></remarks>
        public override bool AllowChildren
        {
            // Until init finishes, this returns true so that only the constructor can add the Date
            // and RemindMe child nodes; after that the node takes no children.
            get { return (!this.bInitDone); }
        }


        public DateTime DateTime
        {
            get
            {
                string strVal = Microsoft.VisualBasic.CompilerServices.Conversions.ToString(this.GetChildNodeData(MP_DATA_APPT_DATE_TYPE, false));
                // Int64.Parse throws if the Date child data is missing or not a number.
                return DateTime.FromBinary(Int64.Parse(strVal));
            }
            set
            {
                this.SetChildNodeData(MP_DATA_APPT_DATE_TYPE, value.ToBinary().ToString(), "Date", this.formatDateString(value));
            }
        }

        public bool RemindMe
        {
            // bool.ToString writes "True" or "False", and bool.Parse reads either of them back.
            get { return bool.Parse(Microsoft.VisualBasic.CompilerServices.Conversions.ToString(this.GetChildNodeData(MP_DATA_APPT_REMIND_TYPE, false))); }
            set { this.SetChildNodeData(MP_DATA_APPT_REMIND_TYPE, value.ToString(), "RemindMe", value.ToString()); }
        }

        /// <summary>
        /// Reformat what gets displayed to user for the date
        /// </summary>
        /// <param name="theDate"></param>
        /// <returns></returns>
        /// <remarks></remarks>
        private string formatDateString(DateTime theDate)
        {
            // Uses the current culture's short date and time, so this text is for display only.
            return string.Format("{0} {1}", 
                theDate.ToShortDateString(), 
                theDate.ToShortTimeString());
        }

        /// <summary>
        /// Indexer used to determine if a given node is a valid parent for an appointment node being here.
        /// </summary>
        /// <value></value>
        /// <returns></returns>
        /// <remarks>This is MyPortfolioFolder, MyPortfolioSolution</remarks>
        [System.Runtime.CompilerServices.IndexerName("isValidParent")]
        public override bool this[MyPortfolioNode destParentNode]
        {
            get
            {
                // Root is not accepted, so an appointment cannot sit at the top level.
                if ((destParentNode is MyPortfolioFolder) || (destParentNode is MyPortfolioSolution)) return true;
                return false;
            }
        }
    }
}
