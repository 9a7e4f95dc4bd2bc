/*
 * Abstract base for lookup tables. Subclasses report the column count, the column names and the
 * rows; each row pairs its display strings with the object it stands for.
 */
using System;
using System.Collections.Generic;


namespace DeviceDataSet
{
	public abstract class LookupDataSource
	{
        public class LookupRowData
        {
            public string[] rowItems;
            public object rowObject;

            public LookupRowData(string[] rowItems, object rowObject , string[] columnTypes = null)
            {
                this.rowItems = rowItems;
                this.rowObject = rowObject;
            }

        }


        protected List<String> m_headers = new List<string>();
        /// <summary>
        /// Rows keyed by string, filled by subclasses.
        /// </summary>
        protected Dictionary<string, LookupRowData> m_rows = new Dictionary<string, LookupRowData>();
        public string[] columnTypes;

        protected LookupDataSource()
        {
        }

        public abstract Int32 getColumnsNumber();

        public abstract List<String> getColumnsNames();

        public abstract List<LookupRowData> getRowsData();

    }
}
