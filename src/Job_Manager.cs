using System.Collections;
using System.Collections.Generic;

/// <summary>
/// State of the GM4 form's current job: the job and its status, the list of form tasks the worker
/// thread steps through, the Modbus task items handed to ImacSlimModbusMaster, a copy of every
/// parameter block read (so that a write sends the whole block), the focus selection and the
/// Modbus error counts.
/// </summary>
public class Job_Manager
{
	// Blocks 0 to 34, the highest index the GM4 parameter rules use (Field Tools).
	const int PARM_BLKS_QTY = 35;

	public GM4_JOB          job;
	public STATUS           status;
	List<GM4_TASK>          tasks;
	public int              task_idx;
	public ArrayList        ismm_tasks;
	public int[][]          parms_repo;
	public GM4_Focus_Items  focus_items;
	public int              ismm_read_error_cnt;
	public int              ismm_total_error_cnt;
	public bool             last_focus_read_was_ok;

	public Job_Manager()
	{
		// INIT first, so the form's first Gui_Manager_Action builds its Gui_Manager.
		job                    = GM4_JOB.INIT;
		status                 = STATUS.IDLE;
		tasks                  = new List<GM4_TASK>();
		task_idx               = 0;
		ismm_tasks             = new ArrayList();
		// Every block starts as four zero words until it is read from a module.
		parms_repo             = new int[PARM_BLKS_QTY][];
		for (int i = 0; i < PARM_BLKS_QTY; i++)
		{
			parms_repo[i] = new int[4];
		}
		focus_items            = new GM4_Focus_Items();
		ismm_read_error_cnt    = 0;
		ismm_total_error_cnt   = 0;
		last_focus_read_was_ok = false;
	}

	/// <summary>
	/// Replaces the task list with the tasks of a job and marks the job busy; the worker thread then
	/// takes them in order through Tasks_Get_Next.
	/// </summary>
	public void Tasks_AddRange_ForJob(GM4_TASK[] job_tasks)
	{
		tasks.Clear();
		tasks.AddRange(job_tasks);
		task_idx = 0;
		status = STATUS.BUSY;
	}

	/// <summary>
	/// The next task, or NONE past the end of the list. Setting task_idx to 0 starts the list again.
	/// </summary>
	public GM4_TASK Tasks_Get_Next()
	{
		if (task_idx < tasks.Count)
		{
			return tasks[task_idx++];
		}
		return GM4_TASK.NONE;
	}
}
