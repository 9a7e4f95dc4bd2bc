/*
 * Moves whole files between the connected device and the PC over the Modbus file transfer,
 * splitting each file into blocks of FileBlockSize and retrying every failed block. The public
 * read and write methods store the file ID, size, buffer and error text in fields, then open a
 * DialogWorker whose OnWorking handler (OnReadToBuffer, OnWriteToDevice or OnRetrieveDirectory)
 * runs the block loop and leaves its result for the caller to read after the dialog closes. File
 * sizes come from a directory file that is read once into m_DirectoryBuffer and kept until a write
 * clears it. Scanning on the shared connection is suspended by setting its Lock for the length of
 * each transfer.
 */
using System.Windows.Forms;
using DeviceDataSet;
using System.IO;

using System;
using BasicControls.Resources;
using Communication;
using Utility;

namespace Utility
{
public partial class CFileTransferProtocol {
	// Constants
	private const int LIST_DIRECTORY_FILE_ID = 0x01;     // Special file ID for Directory Retrieval
	/// <summary>
	/// Fixed size of the directory buffer; the directory read always asks for this many bytes,
	/// whatever the device actually holds.
	/// </summary>
	private const int LIST_DIRECTORY_BYTES = 2000;
	/// <summary>
	/// Upper limit on a file's byte length for both reads and writes; larger sizes are rejected
	/// before any block is created.
	/// </summary>
	private const int MAX_FILE_SIZE = 0x5F5E100; // 100 million
	// Constants
	private const int  MAX_TRY = 4;                     // maximum retry count
	/// <summary>
	/// Caption for the progress dialog and prefix of its progress message; when empty, a default
	/// text is used.
	/// </summary>
	public String Title;
	public bool EnableCancel;

	// If the control has a new file transfer protocol, 
	// use the new one instead.
	public static void SetTransferProtocol() {
		SetTransferProtocol(ContextStaticVaris.SupportsFasterUSB);
	}

	/// <summary>
	/// Acts only when the current data flow is a CCommDataFlow whose protocol is a CModbusProtocol;
	/// otherwise, or on any exception, the protocol and block size stay as they were. Because
	/// FileBlockSize is static, the choice applies to every instance: fast transfer uses 4000 over
	/// USB and 1000 on other connections, the older transfer uses 224.
	/// </summary>
	public static void SetTransferProtocol(bool fastTransferEnable) {
		try {
			if (CDataSet.DataSet.DataFlow is CCommDataFlow) {
				CCommDataFlow dataFlow = (CCommDataFlow)CDataSet.DataSet.DataFlow;
				CModbusProtocol prot = dataFlow.Protocol as CModbusProtocol;
				if (prot != null) {
					if(fastTransferEnable) {
						CModFastFileTransfer modFastFileTransfer= new CModFastFileTransfer(prot);
						FileBlockSize = dataFlow.Connection is CUSB ? (short)4000 : (short)1000;
						prot.BindFileTransfer(modFastFileTransfer);
					} else {
						CModFileTransfer modFileTransfer = new CModFileTransfer(prot);
						FileBlockSize= 224;
						prot.BindFileTransfer(modFileTransfer);
					}
				}
			}
		} catch {
		}
	}

    public bool EnableShowErrorMessage = true;
	public bool skipFileExistCheck;
	// member varis
	protected CCommDataFlow m_Comm;
	/// <summary>
	/// Cached directory contents; null means it must be read again before any size lookup.
	/// </summary>
	protected byte[] m_DirectoryBuffer;
    protected byte[] m_FileBuffer;
	protected int m_FileID;
	/// <summary>
	/// Lock value saved by PushCommLock so that PopCommLock can put it back.
	/// </summary>
	protected bool m_CommLock;
	/// <summary>
	/// Set by the worker handlers and shown by the calling method once the dialog has closed.
	/// </summary>
	protected String ErrorMessage;

	// Variables
	protected static short FileBlockSize= 1000; /* Maximum Blocksize (in ushorts) */
	/// <summary>
	/// How long OnWriteToDevice waits after the last block before it reports success.
	/// </summary>
	private int _sleepDelayWriteFile = 4000;

	/// <summary>
	/// Size given by the caller; when nonzero, reads use it instead of looking the file up in the
	/// directory.
	/// </summary>
	private int fileSize;


	// methods
	public CFileTransferProtocol () {
		// Null when the data flow is not a communication flow; SaveRetrievedDeviceFile and both
		// worker-based reads and writes check this and report that no control is connected.
		m_Comm = CDataSet.DataSet.DataFlow as CCommDataFlow;
	}

	/// <summary>
	/// Reads the file into memory through the dialog, then creates or overwrites fileName with it.
	/// skipFileExist suppresses the error message when the device file is missing.
	/// </summary>
	public bool ReadFromDevice(string fileName, int fileID, bool skipFileExist= false) {
	    skipFileExistCheck = skipFileExist;
		byte[] buffer = ReadFromDevice(fileID);
		if (buffer == null)
			return false;
        try
        {
		    using(BinaryWriter bw = new BinaryWriter(new FileStream(fileName, FileMode.Create)))  {
			    bw.Write(buffer);
		    }
            return true;
        }
        catch
        {
            if (EnableShowErrorMessage) CMessages.ShowErrorMessage("Write file error");
        }
        return false;
	}

	/// <summary>
	/// Returns the chosen path, or null when not connected, when the directory has no positive size
	/// for fileID, when the user cancels the dialog or when the read fails.
	/// </summary>
	public string SaveRetrievedDeviceFile(int fileID, string InitialDirectory, string fileFilter, string fileType, String defaultName = "") {
		if (m_Comm == null) {
			if (EnableShowErrorMessage) CMessages.ShowErrorMessage("Not connected to a control");
			return null;
		}

		// if the device doesn't support this file, return
		if( ! FindFileID(fileID)) {
			if (EnableShowErrorMessage) {
			    CMessages.ShowInformationMessage(fileType + " is not available. ", fileType);
			}
			return null;
		}

		SaveFileDialog saveDialog = new SaveFileDialog();
		saveDialog.Title = fileType;
		saveDialog.FileName = defaultName;
		saveDialog.InitialDirectory = InitialDirectory;
		saveDialog.Filter = fileFilter;
			
		if ( saveDialog.ShowDialog() != DialogResult.OK ) {
			return null;
		}

		// The folder is remembered before the read, so it is kept even if the transfer then fails.
		Utility.FileLocations.SavePreviousPath(System.IO.Path.GetDirectoryName(saveDialog.FileName));

		// read the content of the file and saved to the file specified by the user
		if ( ReadFromDevice(saveDialog.FileName, fileID, false) ) {
			return saveDialog.FileName;
		}

		return null;
	}

	/// <summary>
	/// A second push overwrites the saved value, so pushes cannot be nested without saving
	/// m_CommLock separately, as RetrieveFileDirectory does.
	/// </summary>
	protected void PushCommLock() {
		m_CommLock = m_Comm.Lock;
		// suspend scanning during file retrieval
		m_Comm.Lock = true;
	}

	protected void PopCommLock() {
		m_Comm.Lock = m_CommLock;
	}

	/// <summary>
	/// Returns the buffer that the handler left in dlg.Tag, but only when the dialog ends with OK;
	/// a nonzero m_fileSize skips the directory lookup.
	/// </summary>
	public byte[] ReadFromDevice(int fileID, int m_fileSize = 0) {
	    try {
			if(m_Comm == null) {
                if (EnableShowErrorMessage) CMessages.ShowInformationMessage("Please connect to a control", "Not Connected!");
                return null;
            }

		    fileSize= m_fileSize;

			m_FileID = fileID;
		    // Setup "worker"
		    DialogWorker dlg= new DialogWorker();
		    dlg.Text= String.IsNullOrEmpty(Title) ? "Retrieving file from device" : Title;
		    dlg.ProgressStyle= ProgressBarStyle.Blocks;
		    dlg.CancelButtonDisabled= !EnableCancel;

		    // Suspend communications
		    PushCommLock();

		    dlg.OnWorking += new DialogWorker.Delegate_Download(OnReadToBuffer);

		    DialogResult result= dlg.ShowDialog();
		    if(result == DialogResult.OK) { // Success
			    // Lock is cleared to false here rather than restored from m_CommLock.
			    m_Comm.Lock = false;
                return (byte[])dlg.Tag;
		    }
		    else if(result == DialogResult.Cancel) { // Cancelled
			    m_Comm.Lock = false;
                return null;
		    }

            // Any result other than OK or Cancel is a failure whose text the handler left in
            // ErrorMessage.
            if (EnableShowErrorMessage && !skipFileExistCheck) CMessages.ShowErrorMessage(ErrorMessage);

		    m_Comm.Lock = false;
		    return null;
	    }
	    catch {
	    }
	    m_Comm.Lock = false;
	    return null;
    }

	/// <summary>
	/// Runs synchronously with no dialog and fills the caller's buffer; the block count comes from
	/// buffer.Length, so the caller must size the buffer. Errors are shown whatever
	/// EnableShowErrorMessage says.
	/// </summary>
	public bool ReadToBuffer(int fileID, byte[] buffer, int m_fileSize = 0) {
	    try {
		    // Suspend communications
		    PushCommLock();
		    m_FileID = (short) fileID;
		    fileSize= m_fileSize;

		    // A negative size means the file is missing or the directory could not be read; a
		    // caller-supplied size is not checked against the directory.
		    if( (fileSize != 0 ? fileSize : GetFileSize(m_FileID)) < 0) {
			    PopCommLock();
			    CMessages.ShowInformationMessage("Device file does not exist", "Retrieve File");
			    return false;
		    }

		    // Initialize file
		    int blockCount = m_Comm.Protocol.CreateFileBlock( (short) fileID, buffer.Length, FileBlockSize);

		    // upload
		    int readCount= 0;
		    // Each block starts FileBlockSize further on: with a block size of 1000, the blocks
		    // start at 0, 1000, 2000 and so on.
		    for(int i= 0; i < blockCount; i++) { // Repeated Read and save all blocks
			    if( ! ReadFileBlock(buffer, i, readCount))  { // In case of error.
				    ErrorMessage = m_Comm.Protocol.GetLastErrorMessage();
				    PopCommLock();
				    CMessages.ShowErrorMessage(ErrorMessage);
				    return false;
			    }
			    readCount += FileBlockSize;
		    }

		    PopCommLock();	
		    return true;
	    }
	    catch {
	    }
	    PopCommLock();
	    return false;
    }

	// This function reads an entire file from the device and saves it in the
	// buffer returned through sender.Tag.
	protected bool OnReadToBuffer(DialogWorker sender, object args) {
	    try {
		    sender.Message = "Preparing file ...";

		    // calculate the total length of the file
		    int fileSize= this.fileSize != 0 ? this.fileSize : GetFileSize(m_FileID);

		    if ( fileSize < 0 ) // device file does not exist
		    {
                if (!skipFileExistCheck) ErrorMessage= "Device file does not exist";
			    return false;
		    }

		    // Zero is rejected too, so an empty device file cannot be read this way.
		    if (fileSize == 0 || fileSize > MAX_FILE_SIZE) {
			    ErrorMessage= "Incorrect device file length";
			    return false;
		    }

		    // create file information
		    int blockCount = m_Comm.Protocol.CreateFileBlock((short) m_FileID, fileSize, FileBlockSize);

		    if( blockCount <= 0) {
			    ErrorMessage= "Wrong block count";
			    return false;
		    }

		    // The buffer is exactly fileSize bytes and goes on Tag before any block is read, so a
		    // failed read leaves a partly filled buffer there; ReadFromDevice returns it only on
		    // OK.
		    byte[] m_Buffer= new byte[fileSize];
		    // Return byte[]
		    sender.Tag = m_Buffer;

            int readCount = 0;
            for (int i = 0; i < blockCount; i++) { // Repeated Read and save all blocks
                if (sender.IsCancelling) {
                    return false;
                }
            
                // Integer percentage after each block: with 4 blocks it reads 25, 50, 75 and 100.
                int percentage = (i + 1) * 100 / blockCount;

                sender.Message = (string.IsNullOrEmpty(Title) ? "File" : Title) + ": Retrieving (" + percentage.ToString()
                    + "%) ...";
                sender.Percentage = percentage;

			    if( !ReadFileBlock(m_Buffer, i, readCount) )  { // In case of error.
				    ErrorMessage = m_Comm.Protocol.GetLastErrorMessage();
				    return false;
			    }
			    readCount += FileBlockSize;
		    }

		    return true;
	    }
	    catch(Exception ex) {
		    ErrorMessage= ex.Message;
	    }
	    return false;
    }

    /// <summary>
    /// Any error reading the local file returns false without a message; the default post-write
    /// delay is used.
    /// </summary>
    public bool WriteToDevice(string fileName, int fileID) {
        try {
            byte[] buffer =  File.ReadAllBytes(fileName);
            return WriteToDevice(buffer, fileID);
        }
        catch {
        }
        return false;
    }

	/// <summary>
	/// Clearing m_DirectoryBuffer forces the next size lookup to read the directory again and see
	/// the new file. ErrorMessage is reset, so a cancelled write shows no message.
	/// </summary>
	public bool WriteToDevice(byte[] buffer, int fileID, int sleepDelayWriteFile = 4000) {
	    try {
			if(m_Comm == null) {
                if (EnableShowErrorMessage) CMessages.ShowErrorMessage("Not connected to a control");
                return false;
            }

		    _sleepDelayWriteFile = sleepDelayWriteFile;
		    // if no DirectoryBuffer, set it to null, will be constructed
		    // after the file is written into the device.
		    m_DirectoryBuffer = null;
		    m_FileID = (short)fileID;
		    m_FileBuffer= buffer;
		    ErrorMessage= "";

		    // Setup "worker"
		    DialogWorker dlg= new DialogWorker();
		    dlg.Text = String.IsNullOrEmpty(Title) ? "Writing file to device " : Title;
		    dlg.ProgressStyle = ProgressBarStyle.Blocks;
		    dlg.CancelButtonDisabled= !EnableCancel;
		    dlg.Tag= buffer;
		    // Suspend communications
		    PushCommLock();
		    dlg.OnWorking += new DialogWorker.Delegate_Download(OnWriteToDevice);

		    DialogResult result = dlg.ShowDialog();
		    // Lock is cleared to false rather than restored from m_CommLock.
		    m_Comm.Lock= false;

            if (EnableShowErrorMessage && !string.IsNullOrEmpty(ErrorMessage)) CMessages.ShowErrorMessage(ErrorMessage);
            return result == DialogResult.OK;
	    }
	    catch {
		    CMessages.ShowDebugErrorMessage("File transfer error!");
	    }
	    m_Comm.Lock= false;
	    return false;
    }

	/// <summary>
	/// Opens a worker dialog only when the directory is not cached; the file counts as present only
	/// when its listed size is positive.
	/// </summary>
	public bool FindFileID(int fileID) {
		if( ! RetrieveFileDirectoryWithWorker())
			return false;

		return GetFileSizeFromDirectoryBuffer(fileID) > 0;
	}

	protected bool OnWriteToDevice(DialogWorker sender, object args) {
	    try {
				byte[] m_Buffer =(byte[]) sender.Tag;

				if (m_Buffer.Length > MAX_FILE_SIZE) {
					ErrorMessage= BasicControls.Resources.Resources.StringFileIsTooLarge;
					return false;
				}

				// Create File Information
				int blockCount = m_Comm.Protocol.CreateFileBlock((short) m_FileID, m_Buffer.Length, FileBlockSize);

				// An odd byte count is rejected, for example 1001 bytes, as is a block count of
				// zero or less.
				if( blockCount <= 0 || (m_Buffer.Length & 0x01) != 0 ) {
					ErrorMessage= BasicControls.Resources.Resources.StringWrongFileSize;
					return false;
				}

				int writeCount= 0;

    		    for(int i = 0; i < blockCount; i++) {
			        if(sender.IsCancelling) {
				        return false;
			        }

					int percentage = (i+1) * 100 / blockCount;
                    sender.Message = (string.IsNullOrEmpty(Title) ? "File" : Title) + ": Writing (" + percentage.ToString() + "%) ...";
					sender.Percentage= percentage;

				    if( !WriteFileBlock(m_Buffer, i, writeCount) ) {
						ErrorMessage = m_Comm.Protocol.GetLastErrorMessage();
						return false;
					}
				    writeCount += FileBlockSize;
				}
			// After the last block the dialog switches to a marquee and waits _sleepDelayWriteFile
			// before success is reported.
			sender.ProgressStyle = ProgressBarStyle.Marquee;
            sender.Message = BasicControls.Resources.Resources.StringUpdatingTheFile;
            DialogWorker.Sleep(_sleepDelayWriteFile);
            return true;
		}
		catch {
				ErrorMessage = "Write file error";
		}
		return false;
	}

	/// <summary>
	/// Returns -1 when the directory cannot be read or an exception occurs; callers treat any
	/// negative size as a missing file.
	/// </summary>
	public int GetFileSize(int fileID) {
	    // Clears up the file information and call RetrieveFileDirectory.
	    try {
		    if(!RetrieveFileDirectory()) {
			    return -1;
		    }
		    return GetFileSizeFromDirectoryBuffer(fileID);
	    }
	    catch(Exception ex) {
		    ErrorMessage = ex.Message;
	    }
	    return -1;
    }


    /// <summary>
    /// Asks the device for the length through the GetFileLength register instead of the directory:
    /// it writes fileID to that register, then reads back a 32-bit value. Returns 0 when the write
    /// fails and throws for the three setup file IDs.
    /// </summary>
    public int getStaticFileSize(int fileID) {
        int fileSize = 0;
        if (fileID == (int)DeviceDataSet.EnulFileID.File_EDevSetup_Status
            || fileID == (int)DeviceDataSet.EnulFileID.File_EDevSetup_Creg
            || fileID == (int)DeviceDataSet.EnulFileID.File_EDevSetup_Dictionary)
        {

            throw new Exception("This function can't be used with this file!");
        }

        if (CDataSet.DataSet.DataFlow.SaveData32(CDataSet.DataSet.SetpointsSet["SYSTEM"]["GetFileLength"].Register, fileID))
            fileSize = CDataSet.DataSet.DataFlow.LoadData32(CDataSet.DataSet.SetpointsSet["SYSTEM"]["GetFileLength"].Register);

        return fileSize;
    }

	/// <summary>
	/// Reads without a dialog and may return null when the directory read fails.
	/// </summary>
	public byte[] GetDirectoryBuffer() {
		RetrieveFileDirectory();
		return m_DirectoryBuffer;
	}

	/// <summary>
	/// Returns at once when the directory is cached; the dialog cannot be cancelled.
	/// </summary>
	protected bool RetrieveFileDirectoryWithWorker() {
		if(m_DirectoryBuffer != null)
			return true;

		// Setup "worker"
		DialogWorker dlg= new DialogWorker();
		dlg.Text= "Retrieving Directory";
		dlg.ProgressStyle= ProgressBarStyle.Marquee;
		dlg.CancelButtonDisabled= true;
		dlg.OnWorking += new DialogWorker.Delegate_Download(OnRetrieveDirectory);

		DialogResult result = dlg.ShowDialog();
		if(result == DialogResult.OK)
			return true;

		return false;
	}

	protected bool OnRetrieveDirectory(DialogWorker sender, object args) {
		try {
			return RetrieveFileDirectory();
        }
		catch {
		}
		return false;
	}

	/// <summary>
	/// m_CommLock is saved and restored around the push and pop because it may already hold an
	/// outer caller's value. For example, ReadToBuffer pushes, then GetFileSize reaches this
	/// method; without the restore, the outer pop would put back the Lock value true instead of the
	/// original one.
	/// </summary>
	protected bool RetrieveFileDirectory() {
		if (m_DirectoryBuffer == null) {
			// Setup Buffer
			m_DirectoryBuffer = new byte[LIST_DIRECTORY_BYTES];

			// Calculate File Block count
            int blockCount = m_Comm.Protocol.CreateFileBlock((short)LIST_DIRECTORY_FILE_ID, m_DirectoryBuffer.Length, FileBlockSize);
			// If this check fails or a block read fails, the buffer is dropped so the next call
			// reads the directory again.
			if(blockCount <= 0) {
				m_DirectoryBuffer = null;
				return false;
			}

			// Read Blocks
			int readCount = 0;

			bool savedCommLock = m_CommLock;
			PushCommLock();

		    // attempt to retrieve the directory with a longer response delay
		    m_Comm.Protocol.SetOneTimeDelayForResponse(600);

		    for (int i = 0; i < blockCount; i++) { // Repeated Read and save all blocks
                if (!ReadFileBlock(m_DirectoryBuffer, i, readCount)) { // In case of error
                    PopCommLock();
                    m_CommLock = savedCommLock;
                    m_DirectoryBuffer = null;
                    return false;
                }
                readCount += FileBlockSize;
            }

            PopCommLock();
            m_CommLock = savedCommLock;
        }
        return true;
    }

	/// <summary>
	/// Waits briefly between attempts; returns false only after all five attempts fail, leaving the
	/// protocol's last error for the caller.
	/// </summary>
	protected bool ReadFileBlock(byte[] buffer, int blockNumber, int start) {
		if( m_Comm.Protocol.ReadFileBlock(buffer, blockNumber, start) )
			return true;

		// retry it
		for(int i= 0; i < MAX_TRY; ++i) {
			DialogWorker.Sleep(2);
			if( m_Comm.Protocol.ReadFileBlock(buffer, blockNumber, start) )
				return true;
		}
		return false;
	}

	protected bool WriteFileBlock(byte[] buffer, int blockNumber, int start) {
		if( m_Comm.Protocol.WriteFileBlock(buffer, blockNumber, start) )
			return true;

		// retry it
		for(int i= 0; i < MAX_TRY; ++i) {
			DialogWorker.Sleep(2);
			if( m_Comm.Protocol.WriteFileBlock(buffer, blockNumber, start) )
				return true;
		}
		return false;
	}
    }
}
