/*
 * Wraps BackgroundWorker so a caller supplies three parameterless callbacks: dw_func runs on the
 * worker thread from DoWork, pc_func from ProgressChanged, and rc_func from RunWorkerCompleted.
 * Progress data and the error flag are written into public fields before each callback runs, so
 * callbacks read them from there rather than from event arguments. Stopping is cooperative: a
 * public flag is raised and dw_func must poll it, because built-in cancellation is switched off.
 * An AutoResetEvent lets the worker block until another thread releases it.
 */
using System;
using System.ComponentModel;
using System.Threading;
using System.Windows.Forms;
using System.Runtime.InteropServices;

public class Custom_BackgroundWorker : System.ComponentModel.BackgroundWorker
{
	//delegate
	public delegate void func_ptr();

	public Custom_BackgroundWorker(object sender, func_ptr _dw_func, func_ptr _pc_func, func_ptr _rc_func)
	{
		try
		{
			WorkerReportsProgress = true;
			WorkerSupportsCancellation = false;
			custom_abort = false;
			worker_wait = new AutoResetEvent(false);

			DoWork += new DoWorkEventHandler(Custom_OnDoWork);
			ProgressChanged += new ProgressChangedEventHandler(Custom_OnProgressChanged);
			RunWorkerCompleted += new RunWorkerCompletedEventHandler(Custom_OnRunWorkerCompleted);

			dw_func = _dw_func;
			pc_func = _pc_func;
			rc_func = _rc_func;
			// A null sender throws here, and the catch below disposes the half-built worker before
			// rethrowing.
			Type type = sender.GetType();
			sender_class_name = type.FullName;
			GC.KeepAlive(this);
		}
		catch
		{
			this.Dispose(); throw;
		}
	}

	// Only raises the request: dw_func polls Custom_WasAbortRequested and ends itself.
	public void Custom_AbortRequest()
	{
		custom_abort = true;
		GC.KeepAlive(this);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	public bool Custom_WasAbortRequested()
	{
		return custom_abort;
	}

	public void Custom_DoWork_Wait()
	{
		// Blocks until Custom_DoWork_Release sets the event. The event then resets itself, so each
		// Set releases one wait, and a Set made before anyone waits is held for the next WaitOne.
		worker_wait.WaitOne();
		GC.KeepAlive(this);
	}
	public void Custom_DoWork_Release()
	{
		worker_wait.Set();
		GC.KeepAlive(this);
	}

	//DoWork - execute the function passed in the constructor
	private void Custom_OnDoWork(object sender, DoWorkEventArgs e)
	{

		// Both flags are cleared at the start of every run, so an abort or error left over from
		// the previous run does not affect this one.
		custom_abort = false;
		custom_error = false;
		// No null check here, unlike pc_func and rc_func; any exception thrown by dw_func reaches
		// the completion handler as e.Error.
		dw_func();
		GC.KeepAlive(this);
	}

	//Progress Changed- execute the function passed in the constructor
	private void Custom_OnProgressChanged(object sender, ProgressChangedEventArgs e)
	{
		// These values are stored before pc_func runs because the callback takes no arguments and
		// reads them from these fields.
		custom_progress_percent = e.ProgressPercentage;
		custom_user_state = e.UserState;
		if (pc_func != null)
		{
			pc_func();
		}
		GC.KeepAlive(this);
	}

	//Run Worker Complete - execute the function passed in the constructor
	private void Custom_OnRunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
	{
		if (e.Error != null)
		{
			string caption = "Exception";
			System.Windows.Forms.MessageBox.Show("An exception occured in " + sender_class_name, caption, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
			custom_error = true;
		}

		if (rc_func != null)
		{
			rc_func();
		}
		GC.KeepAlive(this);
	}

	//object
	public object custom_result;

	//bool
	public bool custom_error;

	//int
	public int custom_progress_percent;

	//object
	public object custom_user_state;

	//string
	private string sender_class_name;

	//delegate
	private Custom_BackgroundWorker.func_ptr dw_func;
	private Custom_BackgroundWorker.func_ptr pc_func;
	private Custom_BackgroundWorker.func_ptr rc_func;

	//bool
	private bool custom_abort;

	//multi-thread
	private AutoResetEvent worker_wait;
}
