namespace com.lornetro.trace.ftp
{
	/// <summary>
	/// One entry of a file list, local or remote: its name and the folder it was listed in.
	/// </summary>
	public class FileInfo : java.lang.Object
	{
		private string pName;

		private string pDirectory;

		public FileInfo()
		{
			this.pName = null;
			this.pDirectory = null;
		}

		/// <summary>
		/// Describes the local file aName of the folder aDirectory.
		/// </summary>
		public virtual void setLocalDescription(string aName, string aDirectory)
		{
			this.pName = aName;
			this.pDirectory = aDirectory;
		}

		public virtual string getName()
		{
			return this.pName;
		}

		public override string toString()
		{
			return (this.pDirectory == null) ? this.pName : new java.io.File(this.pDirectory, this.pName).getPath();
		}
	}
}
