/*
 * Declares the HTTP operations served by the host that BaseServer opens and implements them,
 * reading system and game names from the current database plugin. The WebGet and WebInvoke
 * attributes on the interface map a URI template and JSON formatting onto each method. The
 * implementation builds the results, and the data contract types below decide how they are
 * serialised. GetSystemsList and GetSystemsListTest return the same names: the first wrapped in an
 * object under a List key, the second as a bare collection.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System.ServiceModel;
using System.ServiceModel.Web;
using System.Text;
using RocketLauncher.UI.Database;
using RocketLauncher.UI.Entity;

namespace RocketLauncher.UI.WebService
{
    [ServiceContract]
    public interface RocketLauncherService
    {
        /// <summary>
        /// The query value text binds to inputMessage; for example, GET .../Get?text=hi answers
        /// with the JSON string "Received Get with hi".
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "Get?text={inputMessage}", ResponseFormat = WebMessageFormat.Json,
           BodyStyle = WebMessageBodyStyle.WrappedRequest)]
        string GetMessage(string inputMessage);

        /// <summary>
        /// This is a POST whose input also comes from the query string, not the body. Because the
        /// response is wrapped, the returned string sits inside a JSON object rather than standing
        /// alone.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST",
                RequestFormat = WebMessageFormat.Json,
                ResponseFormat = WebMessageFormat.Json,
                BodyStyle = WebMessageBodyStyle.WrappedResponse,
                UriTemplate = "Post?text={inputMessage}")]
        string PostMessage(string inputMessage);

        [OperationContract]
        [WebGet(UriTemplate = "GetSystemsList", RequestFormat = WebMessageFormat.Json,
                ResponseFormat = WebMessageFormat.Json,
                BodyStyle = WebMessageBodyStyle.WrappedResponse)]
        CustomList<SystemData> GetSystemsList();

        [OperationContract]
        [WebGet(UriTemplate = "GetSystemsListTest", RequestFormat = WebMessageFormat.Json,
                ResponseFormat = WebMessageFormat.Json,
                BodyStyle = WebMessageBodyStyle.WrappedResponse)]
        MyCustomCollection<SystemData> GetSystemsListTest();

        /// <summary>
        /// The {system} path segment becomes the system argument, for example
        /// .../GetGamesList/system/Arcade.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "GetGamesList/system/{system}", RequestFormat = WebMessageFormat.Json,
                ResponseFormat = WebMessageFormat.Json,
                BodyStyle = WebMessageBodyStyle.WrappedResponse)]
        string GetGamesList(string system);

        /// <summary>
        /// Bare style with a Stream return sends the stream's bytes as the body without
        /// serialisation, so DoWork has to set the content type itself.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "DoWork",
            Method = "GET",
            BodyStyle = WebMessageBodyStyle.Bare,
            RequestFormat=WebMessageFormat.Json,
            ResponseFormat=WebMessageFormat.Json)]
        Stream DoWork();
    }

    /// <summary>
    /// Service Implementation
    /// </summary>
    public class RocketLauncherServiceImpl : RocketLauncherService
    {



        public string GetMessage(string inputMessage)
        {
            return "Received Get with " + inputMessage;
        }

        public string PostMessage(string inputMessage)
        {
            return "Received Post with " + inputMessage;
        }

        /// <summary>
        /// Creates one SystemData per name, kept in the order loadSystems returns. The result
        /// serialises as an object whose List member holds entries like {"name": ...}.
        /// </summary>
        public CustomList<SystemData> GetSystemsList()
        {
            DatabasePlugin pz = DatabasePluginManager.getCurrentDatabasePlugin();

            List<String> systemsList = pz.loadSystems();

            List<SystemData> new_sys = new List<SystemData>();

            foreach (String ss in systemsList)
            {
                new_sys.Add(new SystemData(ss));
            }

            return new CustomList<SystemData>()
            {
                sysList = new_sys
            };
        }

        public MyCustomCollection<SystemData> GetSystemsListTest()
        {
            DatabasePlugin pz = DatabasePluginManager.getCurrentDatabasePlugin();

            List<String> systemsList = pz.loadSystems();

            MyCustomCollection<SystemData> new_sys = new MyCustomCollection<SystemData>();

            foreach (String ss in systemsList)
            {
                new_sys.Add(new SystemData(ss));
            }

            return new_sys;
        }

        /// <summary>
        /// The system's game names from the current database plugin, in the order loadGames gives,
        /// joined by '|'; "" for a system without a database.
        /// </summary>
        public string GetGamesList(string system)
        {
            DatabasePlugin pz = DatabasePluginManager.getCurrentDatabasePlugin();

            bool loaded;
            List<String> gamesList = new List<String>();

            // Only the names are kept; for games named A and B the result is "A|B".
            foreach (GameXml game in pz.loadGames(system, out loaded))
            {
                gamesList.Add(game.name);
            }

            return String.Join("|", gamesList);
        }

        public Stream DoWork()
        {
            String jsonString = "{\"systems\":[{\"id\": 0,\"name\": \"Alice Example\"},"
                + "{\"id\": 1,\"name\":\"Bob Sample\"},"
                + "{\"id\": 2,\"name\":\"Carol Placeholder\"}]}";

            // This is needed because the stream body bypasses the JSON serializer, which would
            // otherwise set this header.
            WebOperationContext.Current.OutgoingResponse.ContentType = "application/json; charset=utf-8";
            var stream = new MemoryStream(Encoding.UTF8.GetBytes(jsonString));
            return stream;
        }

        public class Person
        {
            public int Id
            {
                get;
                set;
            }

            public string Name
            {
                get;
                set;
            }
        }
    }



    /// <summary>
    /// CollectionDataContract makes this type serialise as a plain array. The serializer needs both
    /// the IEnumerable&lt;T&gt; implementation and a public Add method to write and read it.
    /// </summary>
    [CollectionDataContract]
    public class MyCustomCollection<T> : IEnumerable<T>
    {
        List<T> myList = new List<T>();

        public void Add(T i)
        {
            this.myList.Add(i);
        }

        IEnumerator<T> IEnumerable<T>.GetEnumerator()
        {
            return this.myList.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return this.myList.GetEnumerator();
        }
    }

    /*
     * DataContract & Data Member
     * for exposing as web service in SOAP method
     */
    [DataContract]
    public class SystemData
    {

        [DataMember]
        public String name { get; set; }

        /// <summary>
        /// No parameterless constructor is needed, because DataContractSerializer creates instances
        /// without calling constructors when it reads data.
        /// </summary>
        public SystemData(String name)
        {
            this.name = name;
        }
    }

    [DataContract]
    public class CustomList<T>
    {

        /// <summary>
        /// Renames sysList to List in the serialised output.
        /// </summary>
        [DataMember(Name = "List")]
        public List<T> sysList { get; set; }
    }
}
