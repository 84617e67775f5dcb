namespace Pelvitia.XML.XBRL.XWand.Util
{
	using System.Threading;

	/// <summary>
	/// A thread whose work is the Run method of the subclass.
	/// </summary>
	public abstract class ThreadClass
	{
		private readonly Thread m_thread;

		protected ThreadClass()
		{
			m_thread = new Thread(new ThreadStart(Run));
		}

		public abstract void Run();

		public virtual void Start()
		{
			m_thread.Start();
		}

		public virtual void Join()
		{
			m_thread.Join();
		}
	}
}
