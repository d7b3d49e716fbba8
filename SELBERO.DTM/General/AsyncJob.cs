/*
 * Job type for the CodeWrights job manager that also carries one payload object, set at
 * construction for later reading through JobData.
 */
namespace SELBERO.DTM.General
{
    class AsyncJob: CodeWrights.JobManager.clsAsyncJob
    {
        public AsyncJob(int newJobTypeID, string newJobTypeDescription, CodeWrights.JobManager.delAsyncJobExecute Executor, object jobdata)
            : base(newJobTypeID, newJobTypeDescription, Executor)
        {
            JobData = jobdata;
        }

        public object JobData
        {
            get;
            private set;
        }
    }
}
