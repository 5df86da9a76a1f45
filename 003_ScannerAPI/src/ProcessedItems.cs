/*
 * Holds the data read from one processed document: a MICR and an OCR code line, a numeric document
 * id and magnetic card data, each in a plain get/set property with no checks.
 */
namespace AlmeRia
{
    public class ProcessedItems
    {
        private string micrcodeline;
        private string ocrcodeline;
        /// <summary>
        /// Defaults to 0 until set, so an unassigned id looks the same as an id of 0.
        /// </summary>
        private int docid;
        private string magcarddata;

        public string MicrCodeline
        {
            get { return micrcodeline; }
            set { micrcodeline = value; }
        }
        public string OcrCodeline
        {
            get { return ocrcodeline; }
            set { ocrcodeline = value; }
        }
        public int DocID
        {
            get { return docid; }
            set { docid = value; }
        }
        public string MagCardData
        {
            get { return magcarddata; }
            set { magcarddata = value; }
        }

    }
}
