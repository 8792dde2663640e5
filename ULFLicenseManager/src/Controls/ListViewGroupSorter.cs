using System.Collections;
using System.Windows.Forms;

namespace Drarivan.ULF.LicenseManager.Controls {
    public class ListViewGroupSorter : IComparer {
        private SortOrder order;

        public ListViewGroupSorter(SortOrder theOrder) {
            order = theOrder;
        }

        /// <summary>
        /// Groups whose header contains "Evaluation" always go last when ascending and first when
        /// descending, and the rest sort by ordinal-culture string order, reversed when descending.
        /// </summary>
        public int Compare(object x, object y) {
            string header1 = ((ListViewGroup)x).Header;
            string header2 = ((ListViewGroup)y).Header;

            // Equal headers return 0 first, so two Evaluation groups are not each placed after the
            // other.
            if (header1 == header2) {
                return 0;
            }
            
            if (order == SortOrder.Ascending) {
                if (header1.Contains("Evaluation")) {
                    return 1;
                }

                if (header2.Contains("Evaluation")) {
                    return -1;
                }
                return string.Compare(header1, header2);
            }
            else {
                if (header1.Contains("Evaluation")) {
                    return -1;
                }

                if (header2.Contains("Evaluation")) {
                    return 1;
                }
                return string.Compare(header2, header1);
            }
        }
    }
}
