/*
 * Hosts the RocketLauncherService contract over HTTP on a local port through a single WCF host. A
 * caller constructs it with the port, calls startServer to build and open the host, and later
 * calls stopServer to shut it down. isRunning turns true only when Open succeeds and turns false
 * again on stop. A local flag inside startServer chooses between the REST WebServiceHost and a
 * SOAP ServiceHost that also publishes metadata.
 */
using System;
using System.ServiceModel;
using System.ServiceModel.Web;
using System.Reflection;
using log4net;
using System.ServiceModel.Description;
using RocketLauncher.UI.Database;
using RocketLauncher.UI.Util;

namespace RocketLauncher.UI.WebService
{
    public class BaseServer
    {


        /// <summary>
        /// Callers can only read this; only startServer and stopServer change it, and setting it
        /// raises no change notification.
        /// </summary>
        public bool isRunning
        {
            get { return _isRunning; }
            private set
            {
                if (_isRunning !=value)
                {
                    _isRunning = value;
                }
                
            }
        }

        private int portNumber = 8000;

        private bool _isRunning = false;

        private ServiceHost host;

        private static readonly ILog logger
           = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public BaseServer(int portNumber)
        {
            this.portNumber = portNumber;
        }
        /// <summary>
        /// Used to start an http server on port 'portNumber'
        /// </summary>
        public void startServer()
        {

            //Verifies if RocketLauncherUI is running as Admin or not and warns
            if (!UacHelper.IsProcessElevated())
            {
                // This is only a warning: startServer carries on, and a failure to open is caught
                // further down.
                logger.Warn("RocketLauncherUI isn't being run as an elevated process,"
                    +" this might be required in order to start the WebService");
            }

            //If you want to use Rest Web Service instead set this to true
            Boolean useRest = true;
            String baseAddress = "http://localhost:" + portNumber + "/RocketLauncherService";


            host = useRest ? new WebServiceHost(typeof(RocketLauncherServiceImpl), new Uri(baseAddress)) :
                 new ServiceHost(typeof(RocketLauncherServiceImpl), new Uri(baseAddress));
            /*
             * Set ServiceMetaData Behaviour if want to enable external access
             */
            if (!useRest)
            {
                ServiceMetadataBehavior serviceMetadataBehavior = host.Description.Behaviors.Find<ServiceMetadataBehavior>();
                if (serviceMetadataBehavior == null)
                    serviceMetadataBehavior = new ServiceMetadataBehavior();

                serviceMetadataBehavior.HttpGetEnabled = true;
                serviceMetadataBehavior.MetadataExporter.PolicyVersion = PolicyVersion.Policy15;
                host.Description.Behaviors.Add(serviceMetadataBehavior);
                host.AddServiceEndpoint("IMetadataExchange", MetadataExchangeBindings.CreateMexHttpBinding(), "mex");
            }
            var se = useRest ? host.AddServiceEndpoint(typeof(RocketLauncherService), new WebHttpBinding(), "") :
                     host.AddServiceEndpoint(typeof(RocketLauncherService), new WSHttpBinding(), "");
            // On a CommunicationException the error is logged and isRunning stays false. host
            // still holds the unopened instance, so stopServer can still dispose of it; exceptions
            // of other types propagate to the caller.
            try
            {
                host.Open();
                isRunning = true;
            }
            catch (CommunicationException ce)
            {
                logger.Error("There was a communication problem. " + ce.Message, ce);
            }

        }

        /// <summary>
        /// Used to stop the HTTP Server
        /// </summary>
        public void stopServer()
        {
            if (host != null)
            {
                // A faulted host cannot be closed gracefully, so it is aborted instead.
                if (host.State == CommunicationState.Faulted)
                    host.Abort();
                else
                    host.Close();
                host = null;
                isRunning = false;
            }
        }
    }
}
