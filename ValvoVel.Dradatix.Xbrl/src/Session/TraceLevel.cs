namespace ValvoVel.Dradatix.Xbrl.Session
{
	/// <summary>
	/// The DRADATIX-SDK provides a tracing facility with configurable levels. Trace granularity is not fine-grained; but rather provides the following well-known levels. log4net is used to provide the base tracing functionality.
	/// </summary>
	public enum TraceLevel{
	/// <summary>
	/// <para>OFF</para>
	/// <para>OFF disables tracing</para>
	/// </summary>
	OFF,
	/// <summary>
	/// <para>FATAL</para>
	/// <para>FATAL provides for errors that result in the immediate failure of a module</para>
	/// </summary>
	FATAL,
	/// <summary>
	/// <para>ERROR</para>
	/// <para>ERROR provides for errors that result in the failure but allow processing to continue</para>
	/// </summary>
	ERROR,
	/// <summary>
	/// <para>WARN</para>
	/// <para>WARN provides for warnings that do not result in the failure of a module but may require analysis</para>
	/// </summary>
	WARN,
	/// <summary>
	/// <para>INFO</para>
	/// <para>INFO provides for information related to the status of a module</para>
	/// </summary>
	INFO,
	/// <summary>
	/// <para>DEBUG</para>
	/// <para>DEBUG provides information about the runtime semantics of a module</para>
	/// </summary>
	DEBUG,
	/// <summary>
	/// <para>ALL</para>
	/// <para>ALL provides for tracing at all of the aforementioned levels</para>
	/// </summary>
	ALL
	}
}
