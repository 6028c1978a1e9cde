namespace OpenNETCF.Diagnostics
{
	/// <summary>
	/// Used to store information about a Process to start.
	/// </summary>
	public sealed class ProcessStartInfo
	{
		private string m_filename;
		private	string m_arguments;
		private	bool m_shellexecute;
		private	string m_verb;
		private	ProcessWindowStyle m_style;

		/// <summary>
		/// Create an instance of the <see cref="ProcessStartInfo"/> structure.
		/// </summary>
		public ProcessStartInfo()
		{
			// These defaults reach every constructor through the this() chain. FileName, Arguments
			// and Verb stay null until they are set.
			m_shellexecute = true;
			m_style = ProcessWindowStyle.Normal;
		}

		/// <summary>
		/// Create an instance of the <see cref="ProcessStartInfo"/> structure.
		/// </summary>
		/// <param name="fileName"><see cref="FileName"/>.</param>
		public ProcessStartInfo(string fileName) : this()
		{
			m_filename = fileName;
		}

		/// <summary>
		/// Create an instance of the <see cref="ProcessStartInfo"/> structure.
		/// </summary>
		/// <param name="fileName"><see cref="FileName"/>.</param>
		/// <param name="arguments"><see cref="Arguments"/>.</param>
		public ProcessStartInfo(string fileName, string arguments) : this(fileName)
		{
			m_arguments = arguments;
		}

		/// <summary>
		/// Gets or sets the application or document to start.
		/// </summary>
		public string FileName
		{
			get
			{
				return m_filename;
			}
			set
			{
				// Setters store the value unchecked, so null and empty strings pass through
				// unchanged.
				m_filename = value;
			}
		}

		/// <summary>
		/// Gets or sets the verb to use when opening the application or document.
		/// </summary>
		public string Verb
		{
			get
			{
				return m_verb;
			}
			set
			{
				m_verb = value;
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether to start the process using the system shell.
		/// </summary>
		public bool UseShellExecute
		{
			get
			{
				return m_shellexecute;
			}
			set
			{
				m_shellexecute = value;
			}
		}

		/// <summary>
		/// Gets or sets the set of command-line arguments to use when starting the application.
		/// </summary>
		public string Arguments
		{
			get
			{
				return m_arguments;
			}
			set
			{
				m_arguments = value;
			}
		}

		/// <summary>
		/// Gets or sets the window state to use when the process is started.
		/// </summary>
		public ProcessWindowStyle WindowStyle
		{
			get
			{
				return m_style;
			}
			set
			{
				m_style = value;
			}
		}
	}
}
