namespace DeviceDataSet
{
    /* this class represents a digital channel of one or more bits in some bit field
     */
    public class CDigitalChannel
    {
        // public attributes
	      public string Name;
        /// <summary>
        /// BitField holds the bit mask or bits of the channel within its field, not a bit index.
        /// </summary>
        public int BitField = 0;
        /// <summary>
        /// CFunction treats -1 here as "not an overcurrent protection"; the default is 0.
        /// </summary>
        public int BitOCFD;

	      #region public Methods
	      public CDigitalChannel() {
        }
        #endregion
	    } // end CDigitalChannel
}
