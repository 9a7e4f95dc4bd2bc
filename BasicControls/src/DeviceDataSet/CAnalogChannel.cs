namespace DeviceDataSet {
    using System;

    /* 
        This class represents an analog channel with CT or VT to provide a high ratio signal
        to a relay in a metering application.  Primary units can be used to make changes
        fewer.  The channel needs a name.  In the squared value conversions, the CT or
        VT ratio is included.  The inverse is also true

        RawDataScale is used for zero-sequence analog channels.
            The purpose is to scale self-summation analog channels.
         
    */
    public class CAnalogChannel {
        // public attributes
        public string Name;
        public string FormatString;
        public string Unit;
        public float Scale;
        public float Ratio;
        public float RawDataScale;

        /// <summary>
        /// RawDataScale is not set and stays 0. Name and Unit stay null.
        /// </summary>
        public CAnalogChannel() {
            FormatString = "{0:g}";
            Scale = 1.0F;
            Ratio = 1.0F;
        }
        // this function converts squared value to sting
        public string SquaredValueToString(int sqValue) {
            // FormatString is used as a composite format, so it needs a placeholder such as "{0}".
            // The default "{0:g}" formats the value with the general numeric format.
            return String.Format(FormatString, (float)Math.Sqrt(sqValue) * Scale);
        }
        // this function converts squared value to primary unit
        public float SquaredValueToPrimary(int sqValue) {
            // Example: sqValue 400 with Scale 0.5 and Ratio 100 gives 20 * 0.5 * 100 = 1000. A
            // negative sqValue gives NaN.
            return (float)Math.Sqrt(sqValue) * Scale * Ratio;
        }
    }
}
