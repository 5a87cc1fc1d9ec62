/*
 * Computes a body-mass index from weight and height given as text. It returns an empty string when
 * either value is not numeric or is out of range, and otherwise returns the rounded index as text.
 * Height is read in centimetres, turned into metres and rounded before it is squared.
 */
using Microsoft.VisualBasic.CompilerServices;
using System;

namespace lanviNix {

    public class CalculateUtils {

        #region Public Methods

        public static string CalculateBMI(string weight, string height) {
            string result;

            if (!Versioned.IsNumeric ( weight )) {
                result = "";
            }
            else if (!Versioned.IsNumeric ( height )) {
                result = "";
            }
            else {
                double weightD = Convert.ToDouble ( Conversions.ToDecimal ( weight ) );
                double heightD = Convert.ToDouble ( Conversions.ToDecimal ( height ) );
                // Weight must be 2 to 500 and height 20 to 300 (centimetres), or the result is
                // empty.
                if (weightD < 2.0 | weightD > 500.0) {
                    result = "";
                }
                else if (heightD < 20.0 | heightD > 300.0) {
                    result = "";
                }
                else {
                    heightD /= 100.0;
                    short digits = 2;
                    bool roundFlag = false;
                    string roundText = "";
                    double num = modCommon.RoundD ( ref heightD, ref digits, ref roundFlag, ref roundText );
                    // For 70 and 175, height becomes 1.75, so num2 = 70 / 3.0625 ≈ 22.857 before
                    // the second RoundD call with two digits.
                    double num2 = weightD / (num * num);
                    digits = 2;
                    roundFlag = false;
                    roundText = "";
                    result = Conversions.ToString ( modCommon.RoundD ( ref num2, ref digits, ref roundFlag, ref roundText ) );
                }
            }

            return result;
        }

        #endregion Public Methods

    }
}
