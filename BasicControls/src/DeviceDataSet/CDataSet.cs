/*
 * Holds device data behind one static instance, and decrypts archive files into an XML part and a
 * byte buffer. CDataSet.DataSet returns null until CreateInstance has run. Once a device is
 * assigned, setDataFromXML rebuilds the enums, table, curves and setpoint set from XML text using
 * that device's factory methods. Archive.DecryptData fills one DeccyptedData object that it owns
 * and reports success through noErr.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace DeviceDataSet
{
    public class CDataSet
    {
        /// <summary>
        /// Set only by CreateInstance; each call replaces the previous instance, and references
        /// taken earlier keep pointing at the old one.
        /// </summary>
        private static CDataSet m_Instance;
        protected CDeviceBase m_device;
        protected Setpoint.CSetpointsSet m_SetpointsSet;
        protected Setpoint.CSetpointsSet m_SystemSetpointsSet;
        protected CurveDataset m_Curveset;
        protected Setpoint.CCollectionBase m_Config;
        protected Boolean m_bDeviceExist;
        protected Setpoint.CCollectionBase m_DataScratch;

        public Object Tag;

        private CDataFlow m_DataFlow;

        public CSettings SystemSettings;

        /// <summary>
        /// Never returns null. The first read with no flow assigned creates a CDisconnectedDataFlow
        /// and keeps it; assigning null makes the next read create a fresh one.
        /// </summary>
        public CDataFlow DataFlow
        {
            get
            {
                if (m_DataFlow == null)
                {
                    m_DataFlow = new DeviceDataSet.CDisconnectedDataFlow();
                }
                return m_DataFlow;
            }
            set
            {
                m_DataFlow = value;
            }

        }




        public static CDataSet DataSet
        {
            get
            {
                return m_Instance;
            }
        }
        public static void CreateInstance()
        {
            m_Instance = new CDataSet();
        }
        /// <summary>
        /// Starts with empty setpoint sets, config, scratch collection and curves, so they can be
        /// read before any XML is loaded. The device stays unassigned and IsDeviceExist is false.
        /// </summary>
        public CDataSet()
        {
            m_SetpointsSet = new Setpoint.CSetpointsSet();
            m_SystemSetpointsSet = new Setpoint.CSetpointsSet();
            m_Config = new Setpoint.CCollectionBase();

            m_DataScratch = new Setpoint.CCollectionBase();

            SystemSettings = new CSettings();
            m_Curveset = new CurveDataset();

            SystemSettings.ID = "IPSCOM";
            SystemSettings.SettingType = "SYSTEM";

            m_bDeviceExist = false;
        }


        /// <summary>
        /// The setter only accepts CDevice, so the cast in the getter holds for any value stored
        /// through it.
        /// </summary>
        public CDevice Device
        {
            get
            {
                return (CDevice)this.m_device;
            }
            set
            {
                this.m_device = value;
            }
        }
        public Setpoint.CCollectionBase Config
        {
            get { return m_Config; }
        }

        /// <summary>
        /// Free key/value storage kept in the scratch collection, separate from Config and the
        /// setpoint sets.
        /// </summary>
        public Object this[String key]
        {
            get
            {
                return m_DataScratch[key];
            }
            set
            {
                m_DataScratch[key] = value;
            }
        }

        public Setpoint.CSetpointsSet SetpointsSet
        {
            get { return m_SetpointsSet; }
            set
            {
                m_SetpointsSet = value;
            }
        }


        public Setpoint.CSetpointsSet SystemSetpointsSet
        {
            get { return m_SystemSetpointsSet; }
            set
            {
                m_SystemSetpointsSet = value;
            }
        }



        /// <summary>
        /// Device must be set first, since every step calls into it. Enums and table are built from
        /// the setpoint XML before the new set is seeded with them. That seeded set is passed to
        /// CreateSetpointsSetFromString, whose return value becomes SetpointsSet; the curves come
        /// from the second string.
        /// </summary>
        public void setDataFromXML(String xmlSetpoints, String curvesXML)
        {
            m_device.EnumsSet = m_device.createEnumsSetFromString(xmlSetpoints);

            m_device.Table = m_device.CreateTableFromString(xmlSetpoints);
            m_Curveset = m_device.CreateCurveFromString(curvesXML);


            m_SetpointsSet = new Setpoint.CSetpointsSet();
            m_SetpointsSet.m_Table = m_device.Table;
            m_SetpointsSet.Enums = m_device.EnumsSet;


            m_SetpointsSet = m_device.CreateSetpointsSetFromString(xmlSetpoints, m_SetpointsSet);


        }



        public CurveDataset CurveSet
        {
            get { return m_Curveset; }
            set { m_Curveset = value; }
        }


        public Boolean IsDeviceExist
        {
            get { return m_bDeviceExist; }

            set { m_bDeviceExist = value; }
        }


        public bool OpenDevice(CDataFlow dataFlow)
        {
            return true;
        }

    } //class

    /// <summary>
    /// Result of an archive decryption: the text before the first separator, plus the full
    /// decrypted bytes.
    /// </summary>
    public class DeccyptedData
    {
        public String xmlstr;
        public MemoryStream obtbinarydata;

        public DeccyptedData()
        {
            xmlstr = "";
            if (obtbinarydata != null)
            {
                obtbinarydata.Dispose();
            }
            obtbinarydata = new MemoryStream();
        }

        public int getXMLLength()
        {
            return xmlstr.Length;
        }

        /// <summary>
        /// GetBuffer returns the stream's whole internal array, so this length can exceed the
        /// number of bytes written.
        /// </summary>
        public int getOBTLength()
        {
            return obtbinarydata.GetBuffer().Length;
        }

        public String getXML()
        {
            return xmlstr;
        }

        public byte[] getObtBuffer()
        {
            return obtbinarydata.GetBuffer();
        }


    }

    public class Archive
    {
        DeccyptedData decdata;
        bool noError;

        public Archive()
        {
            decdata = new DeccyptedData();
        }

        public bool noErr
        {
            get { return noError; }
        }

        public DeccyptedData getDecryptedData()
        {
            return decdata;
        }


        public void setDecryptedData(DeccyptedData value)
        {
            decdata = value;
        }

        /// <summary>
        /// A null password, or one shorter than 4 characters, skips all work, still sets noErr true
        /// and returns the data unchanged. Any exception, such as a missing file, sets noErr false,
        /// and the data filled so far is still returned.
        /// </summary>
        public DeccyptedData DecryptData(String fileName, String passWord)
        {
            try
            {

                if (passWord != null)
                {
                    if (passWord.Length >= 4)
                    {
                        FileStream binfile = new FileStream(fileName, FileMode.Open, FileAccess.Read);
                        // DES key and IV setters accept only 8-byte arrays, so only 8-character
                        // ASCII passwords reach the decryptor; other lengths throw into the catch.
                        DESCryptoServiceProvider DH = new DESCryptoServiceProvider();
                        DH.BlockSize = 64;
                        DH.Mode = System.Security.Cryptography.CipherMode.ECB;
                        DH.Padding = System.Security.Cryptography.PaddingMode.Zeros;
                        DH.Key = Encoding.ASCII.GetBytes(passWord);
                        DH.IV = Encoding.ASCII.GetBytes(passWord);
                        ICryptoTransform des_decr = DH.CreateDecryptor();
                        CryptoStream bin_enc_st = new CryptoStream(binfile, des_decr, CryptoStreamMode.Read);
                        Byte[] bindata = new Byte[binfile.Length];
                        bin_enc_st.Read(bindata, 0, bindata.Length);
                        binfile.Flush();
                        binfile.Close();
                        // Second pass: the file is opened again with a new decryptor so the same
                        // content can be read as text from the start.
                        FileStream filex = new FileStream(fileName, FileMode.Open, FileAccess.Read);
                        ICryptoTransform des_decr2 = DH.CreateDecryptor();
                        CryptoStream csx = new CryptoStream(filex, des_decr2, CryptoStreamMode.Read);
                        StreamReader xsr = new StreamReader(csx);
                        String txtdata = xsr.ReadToEnd();
                        filex.Flush();
                        filex.Close();

                        if (txtdata != null)
                        {
                            // The first piece, the text before either separator, becomes the XML;
                            // if neither separator occurs, the whole text is used.
                            String[] sep = { "ENDOFFILE\n", "ENDOFTHEBOT" };

                            String[] strP = txtdata.Split(sep, StringSplitOptions.None);
                            Int32 l1 = txtdata.IndexOf(sep[0]);

                            decdata.xmlstr = strP[0];

                            if (bindata != null)
                            {
                                // All decrypted bytes from the first pass, not only the part after
                                // the separator, go into the output stream; leaving the using
                                // block closes it.
                                using (BinaryWriter writeBinary = new BinaryWriter(decdata.obtbinarydata))
                                {
                                    writeBinary.Write(bindata, 0, bindata.Length);
                                    writeBinary.Flush();
                                    writeBinary.Close();
                                }
                            }
                        }
                    }
                }

                noError = true;
            }
            catch
            {
                noError = false;
            }

            return decdata;
        }


    }
}
