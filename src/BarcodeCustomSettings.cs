
/*
 * Holds barcode layout numbers, three of which fall back to built-in defaults when the stored
 * value is below a threshold, and two of those defaults depend on BarcodeType. The fallback is
 * computed on every read, so changing BarcodeType changes what LineCount and MyungWidth return
 * without touching their stored values.
 */
namespace lanviNix
{
    public class BarcodeCustomSettings
    {
        private int _lineCount;
        private int _fontSize;
        private int _myungWidth;
        private int _yTerm;
        private int _xToyak;
        private int _xYongbup;
        private BarcodeType _BarcodeType;

        public BarcodeCustomSettings()
        {

        }

        public BarcodeType BarcodeType
        {
            get
            {
                return _BarcodeType;
            }
            set
            {
                _BarcodeType = value;
            }
        }

        public int LineCount
        {
            get 
            {
                // Values of 1 or less fall back, including 0 from a fresh instance and any
                // negative value: the result is 7 for Large and 8 for any other BarcodeType value.
                // Example: storing 1 with Large reads as 7, while storing 2 reads as 2.
                int lineCountRe;
                if (_lineCount <= 1)
                {
                    switch (BarcodeType)
                    {
                        case BarcodeType.Large:
                            lineCountRe = 7;
                            break;
                        default:
                            lineCountRe = 8;
                            break;
                    }
                }
                else
                    lineCountRe = _lineCount;

                return lineCountRe;

            }
            set
            {
                _lineCount = value;
            }
        }

        public int FontSize
        {
            get 
            {
                int fontSizeRe;
                // Anything below 10 falls back to 30; for example, 9 reads as 30 and 10 reads as
                // 10.
                if (_fontSize < 10)
                    fontSizeRe = 30;
                else
                    fontSizeRe = _fontSize;

                return fontSizeRe;
            }
            set
            {
                _fontSize = value;
            }
        }

        public int MyungWidth
        {
            get 
            {

                int myungWidthRe;
                // Below 50 falls back to 155 for Large or 120 otherwise; for example, 49 reads as
                // 120 with a non-Large type.
                if (_myungWidth < 50)
                {
                    switch (this.BarcodeType)
                    {
                        case BarcodeType.Large:
                            myungWidthRe = 155;
                            break;
                        default:
                            myungWidthRe = 120;
                            break;
                    }
                }
                else
                    myungWidthRe = _myungWidth;

                return myungWidthRe;
            }
            set
            {
                _myungWidth = value;
            }
        }

        /// <summary>
        /// YTerm, ToyakX and YongbupX have no fallback, so an unset value reads as 0.
        /// </summary>
        public int YTerm
        {
            get 
            {
                return _yTerm;
            }

            set
            {
                _yTerm = value;
            }
        }

        public int ToyakX
        {
            get { return _xToyak; }
            set { _xToyak = value; }
        }

        public int YongbupX
        {
            get { return _xYongbup; }
            set { _xYongbup = value; }
        }
    }

}
