/*
 * Drive counts of one size label (e.g. 450GB) by role: parity (parity and dparity), data and spare.
 */
namespace GaldaLor.Synergy.SEA.Model
{
    public class DiskDetail
    {
        public string Size { get; set; }
        public int Parity { get; set; }
        public int Data { get; set; }
        public int Spare { get; set; }
    }
}
