/*
 * Checks whether a named Windows service is running: the private helper turns the
 * ServiceController status into a text label, and getServiceStatus compares that label with
 * "Running" and logs each outcome through LogUtil.
 */
using System;
using System.ServiceProcess;

namespace RocketLauncher.Utils.Util
{
    public class WindowsServiceUtil
    {
        /// <summary>
        /// Returns the status of a service.
        /// </summary>
        /// <param name="serviceName">Service name.</param>
        /// <returns>Windows Service status.</returns>
        private static string getServiceControllerStatus(string serviceName)
        {
	        // The controller is disposed when the switch returns, and Status is read once.
	        using (ServiceController serviceController = new ServiceController(serviceName))
	        switch ( serviceController.Status )
	        {
	        case ServiceControllerStatus.Running:
		        return  "Running";
	        case ServiceControllerStatus.Stopped:
		        return "Stopped";
	        case ServiceControllerStatus.Paused:
		        return "Paused";
	        case ServiceControllerStatus.StopPending:
		        return "Stopping";
	        case ServiceControllerStatus.StartPending:
		        return "Starting";
	        // Statuses without their own case, such as ContinuePending and PausePending, fall
	        // here.
	        default:
		        return "Status Changing";
	        }
        }

        /// <summary>
        /// Returns the service status.
        /// </summary>
        /// <param name="serviceName">Service Name.</param>
        /// <returns>Returns -1 if error, 0 if some other value and 1 if the state is started.</returns>
        public static int getServiceStatus(string serviceName)
        {
	        int ret = 0;
	        try
	        {
                string winSrvStatus = getServiceControllerStatus(serviceName);
                LogUtil.log("ServiceController status is :" + winSrvStatus, true);

                // Only "Running" gives 1; Paused, Stopped and the pending states give 0.
                if (winSrvStatus.CompareTo("Running") == 0)
		        {
			        ret = 1;
			        LogUtil.log("Service " + serviceName + " detected as running",true);
		        }
		        else
		        {
			        LogUtil.log("Service " + serviceName + " couldn't be detected as running", true);
		        }
	        }
	        catch (Exception e)
	        {
		        // Any exception reaching here gives -1, whether it came from the service lookup or
		        // from a LoggerException thrown by LogUtil.log.
		        LogUtil.log("Error detecting Service status : " + e.Message, true);
		        return -1;
	        }
	
	        return ret;
        }
    }
}
