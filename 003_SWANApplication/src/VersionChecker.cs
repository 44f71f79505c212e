/*
 * Sends the product id and current version as a form-encoded POST to an update server on a
 * BackgroundWorker thread. When the worker finishes, the completion handler closes everything the
 * worker opened and parses the XML reply into ResponseProperties. It then compares the reply's
 * versionname with CurrentVersion and raises CheckCompletedEvent, marshalled through the
 * SynchronizationContext captured at construction. Both worker lambdas share the captured locals,
 * status_ and responseProperties_. ProductId and CurrentVersion must be set before Check is
 * called.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.IO;
using System.Net;
using System.Windows.Threading;
using System.Xml;
using System.ComponentModel;
using System.Threading;
using System.Text;
using System.Windows.Controls.Primitives;
using System.Web;

namespace SWANApplication
{
    /// <summary>
    /// Carries the final status. Handlers added through VersionChecker.Event receive it typed as
    /// RoutedEventArgs and must cast to read Status.
    /// </summary>
    public class VersionCheckEventArgs : RoutedEventArgs
    {
        private VersionChecker.VersionCheckStatus status_;

        public VersionChecker.VersionCheckStatus Status
        {
            get { return status_; }
        }

        public VersionCheckEventArgs(VersionChecker.VersionCheckStatus status)
        {
            status_ = status;
        }
    }

    /// <summary>
    /// The UIElement base provides AddHandler, RemoveHandler and RaiseEvent, which the routed
    /// completion event relies on.
    /// </summary>
    public class VersionChecker : UIElement
    {
        // Server Information //
        //////////////////////////
        private const string UPDATESERVER_URL = "http://updateserver.example/vercheck.php";
        /// <summary>
        /// Used both as the request Timeout and as the request stream's WriteTimeout.
        /// </summary>
        private const int UPDATESERVER_TIMEOUT = (30000); // ms
        //////////////////////////

        public enum VersionCheckStatus
        {
            /// <summary>
            /// The value a check starts from, set by InitializeServerResponse before any result is
            /// known.
            /// </summary>
            E_Unknown = 0,
            S_LatestVersion,
            S_NewVersionFound,
            E_ServerUnreachable,
            E_ConnectTimeout,
            E_Failed,
        }

        /// <summary>
        /// Each field holds the text of the child element of the same name in the reply, and an
        /// empty string means that element was absent. All six must be non-empty before versions
        /// are compared.
        /// </summary>
        public struct ResponseProperties
        {
            public string result_;
            public string versionCode_;
            public string versionName_;
            public string downloadURL_;
            public string updateTime_;
            public string resCode_;
        }

        /// <summary>
        /// Read at the start of Check and URL-encoded into the partnum field.
        /// </summary>
        public string ProductId { get; set; }
        /// <summary>
        /// Sent as the version field, then parsed as System.Version during analysis.
        /// </summary>
        public string CurrentVersion { get; set; }
        public VersionCheckStatus Status
        {
            get { return status_; }
        }
        private VersionCheckStatus status_;
        /// <summary>
        /// Because this is a struct, ServerResponseProperties hands out a copy, so changes made by
        /// callers do not reach this field.
        /// </summary>
        private ResponseProperties responseProperties_ = new ResponseProperties();
        public ResponseProperties ServerResponseProperties
        {
            get { return responseProperties_; }
        }

        /// <summary>
        /// Captured in the constructor; it decides on which thread the completion event is raised.
        /// </summary>
        public SynchronizationContext Context { get; set; }

        public event RoutedEventHandler Event
        {
            add { AddHandler(VersionChecker.CheckCompletedEvent, value); }
            remove { RemoveHandler(VersionChecker.CheckCompletedEvent, value); }
        }
        /// <summary>
        /// Registered under the name "VersionChecker" with Bubble routing; the CLR event Event adds
        /// and removes handlers for it.
        /// </summary>
        public static readonly RoutedEvent CheckCompletedEvent = EventManager.RegisterRoutedEvent("VersionChecker",
                                      RoutingStrategy.Bubble,
                                      typeof(RoutedEventArgs),
                                      typeof(VersionChecker));

        public VersionChecker()
        {
            // Takes SynchronizationContext.Current of the constructing thread, which is null when
            // the constructor runs on a thread without a context.
            Context = SynchronizationContext.Current;
            InitializeServerResponse();
        }

        /// <summary>
        /// Returns at once. The outcome arrives only through CheckCompletedEvent, with Status and
        /// ServerResponseProperties filled in by then.
        /// </summary>
        public void Check()
        {
            // Encoding
            Encoding enc = Encoding.GetEncoding("UTF-8");
            // Product Number
            string prodId = ProductId;
            // Current Version of Product
            string currentVer = CurrentVersion;

            // Build POST Request Body using String Builder
            StringBuilder reqDataBuilder = new StringBuilder();
            // UrlEncode turns spaces into '+' and other unsafe characters into %XX escapes, so the
            // body is pure ASCII. For example, ProductId "AB 1" becomes "partnum=AB+1&".
            reqDataBuilder.Append("partnum=" + HttpUtility.UrlEncode(prodId, enc) + "&");
            reqDataBuilder.Append("version=" + HttpUtility.UrlEncode(currentVer, enc));
            // Convert to Bytes for Write
            byte[] postDataBytes = Encoding.ASCII.GetBytes(reqDataBuilder.ToString());

            // Web Response Status Code
            HttpStatusCode webStatus = HttpStatusCode.Unused;
            // These locals are captured by both lambdas, so the completion handler can close what
            // DoWork opened and read its text and success flag.
            string resDataString = "";
            HttpWebRequest webReq = null;
            HttpWebResponse webRes = null;
            Stream reqStream = null;
            Stream resStream = null;
            StreamReader reader = null;
            // False means status_ already holds the error, and response analysis is skipped.
            bool isOK = true;

            // Each call gets its own worker and locals, but every call writes the same status_ and
            // responseProperties_ fields.
            BackgroundWorker backgroundWorker = new BackgroundWorker();
            backgroundWorker.DoWork += (_sender, _e) =>
            {
                // Each early return below sets status_ and clears isOK. Any exception from
                // creating, writing or reading falls to the catch blocks as E_Failed.
                try
                {
                    // Initialize ServerResponse 
                    InitializeServerResponse();

                    // Create Web Request Object
                    webReq = (HttpWebRequest)WebRequest.Create(UPDATESERVER_URL);
                    if (webReq == null)
                    {
                        status_ = VersionCheckStatus.E_ServerUnreachable;
                        isOK = false;
                        return;
                    }

                    // Configure Web Request Object
                    webReq.Timeout = UPDATESERVER_TIMEOUT;
                    // ContentLength must match the number of bytes written to the request stream
                    // below.
                    webReq.Method = "POST";
                    webReq.ContentType = "application/x-www-form-urlencoded";
                    webReq.ContentLength = postDataBytes.Length;

                    // Open RequestSteam, Write DataBytes
                    reqStream = webReq.GetRequestStream();
                    if (reqStream == null)
                    {
                        status_ = VersionCheckStatus.E_Failed;
                        isOK = false;
                        return;
                    }

                    // REQ: Write Timeout
                    reqStream.WriteTimeout = UPDATESERVER_TIMEOUT;
                    // The body is written and the stream closed before GetResponse is called to
                    // send it.
                    reqStream.Write(postDataBytes, 0, postDataBytes.Length);
                    reqStream.Close();

                    // Open ResponseSteam, Read DataBytes
                    webRes = (HttpWebResponse)webReq.GetResponse();
                    if (webRes == null)
                    {
                        status_ = VersionCheckStatus.E_Failed;
                        isOK = false;
                        return;
                    }

                    // Only 200 OK goes on to reading the body. 408 maps to E_ConnectTimeout, and
                    // any other status maps to E_Failed.
                    webStatus = webRes.StatusCode;
                    if (webStatus != HttpStatusCode.OK)
                    {
                        if (webRes.StatusCode == HttpStatusCode.RequestTimeout)
                        {
                            status_ = VersionCheckStatus.E_ConnectTimeout;
                        }
                        else
                        {
                            status_ = VersionCheckStatus.E_Failed;
                        }
                        isOK = false;
                        return;
                    }

                    resStream = webRes.GetResponseStream();
                    if (resStream == null)
                    {
                        status_ = VersionCheckStatus.E_Failed;
                        isOK = false;
                        return;
                    }

                    // The body is decoded as UTF-8, the same encoding used for URL-encoding the
                    // request.
                    reader = new StreamReader(resStream, enc);
                    if (reader == null)
                    {
                        status_ = VersionCheckStatus.E_Failed;
                        isOK = false;
                        return;
                    }

                    // The whole reply is kept as one string and parsed later in the completion
                    // handler, not on the worker thread.
                    resDataString = reader.ReadToEnd();
                    reader.Close();
                    resStream.Close();
                }
                catch (WebException)
                {
                    status_ = VersionCheckStatus.E_Failed;
                    isOK = false;
                }
                catch (System.Exception)
                {
                    status_ = VersionCheckStatus.E_Failed;
                    isOK = false;
                }

                return;
            };

            // Runs after DoWork ends on either path. It closes the readers, response and request
            // streams in reverse order of opening; closing a stream that was already closed on the
            // success path has no effect.
            backgroundWorker.RunWorkerCompleted += (_sender, _e) =>
            {
                // Dispose Objects
                if (reader != null)
                {
                    reader.Close();
                    reader = null;
                }
                if (resStream != null)
                {
                    resStream.Close();
                    resStream = null;
                }
                if (webRes != null)
                {
                    webRes.Close();
                    webRes = null;
                }
                if (reqStream != null)
                {
                    reqStream.Close();
                    reqStream = null;
                }
                if (webReq != null)
                {
                    // Abort releases the request object once its use is over.
                    webReq.Abort();
                    webReq = null;
                }

                // Analyze Response Message
                if (isOK)
                {
                    // The reply is parsed only when DoWork succeeded. Otherwise the error status
                    // from DoWork stays.
                    status_ = AnalyzeServerResponse(resDataString);
                }

                // Raised once per Check for every outcome, success or failure.
                OnCheckCompletedEvent(status_);
                return;
            };

            backgroundWorker.RunWorkerAsync();
        }

        /// <summary>
        /// Raises directly when already on the captured context. Otherwise Post queues the raise on
        /// that context and returns without waiting.
        /// </summary>
        private void OnCheckCompletedEvent(object e)
        {
            if (SynchronizationContext.Current == Context)
            {
                RaiseCheckCompletedEvent(e);
                return;
            }

            // Raise Event for Main Thread
            Context.Post(RaiseCheckCompletedEvent, e);
        }
        
        private void RaiseCheckCompletedEvent(object e)
        {
            // The status arrives boxed as object because Post's callback takes an object.
            VersionCheckStatus status = (VersionCheckStatus)e;
            VersionCheckEventArgs args = new VersionCheckEventArgs(status);
            // RaiseEvent needs RoutedEvent set on the args to know which event to route.
            args.RoutedEvent = VersionChecker.CheckCompletedEvent;
            RaiseEvent(args);
        }

        /// <summary>
        /// Resets all six reply fields to empty and the status to E_Unknown. This runs in the
        /// constructor and at the start of each DoWork, so values from an earlier check cannot pass
        /// validation.
        /// </summary>
        private void InitializeServerResponse()
        {
            responseProperties_.result_ = "";
            responseProperties_.versionCode_ = "";
            responseProperties_.versionName_ = "";
            responseProperties_.downloadURL_ = "";
            responseProperties_.updateTime_ = "";
            responseProperties_.resCode_ = "";
            status_ = VersionCheckStatus.E_Unknown;
        }

        // Validity Check of ServerResponse
        private bool IsValidServerResponse()
        {
            // Any empty field makes AnalyzeServerResponse keep its default E_Failed.
            if (responseProperties_.result_.Equals(""))
                return false;
            if (responseProperties_.versionCode_.Equals(""))
                return false;
            if (responseProperties_.versionName_.Equals(""))
                return false;
            if (responseProperties_.downloadURL_.Equals(""))
                return false;
            if (responseProperties_.updateTime_.Equals(""))
                return false;
            if (responseProperties_.resCode_.Equals(""))
                return false;

            return true;
        }
        
        private VersionCheckStatus AnalyzeServerResponse(string responseString)
        {
            // E_Failed is returned when the XML is malformed, the root is not "response", the root
            // has no children, a field is missing, or a version string fails to parse.
            VersionCheckStatus status = VersionCheckStatus.E_Failed;

            // Parse XML Data
            try
            {
                XmlDocument doc = new XmlDocument();
                // With no resolver, external DTDs and entities named in the reply are not fetched.
                doc.XmlResolver = null;
                doc.LoadXml(responseString);

                // Eash responses reads all.
                XmlElement element = doc.DocumentElement;
                if (element != null)
                {
                    // The element name match is case-sensitive, so a root of "Response" yields
                    // E_Failed.
                    if (element.Name.Equals("response"))
                    {
                        if (element.HasChildNodes)
                        {
                            // Parse ChildNodes
                            for (XmlNode childNode = element.FirstChild; childNode != null; childNode = childNode.NextSibling)
                            {
                                // Assign Each Single Response to ServerResponse
                                switch (childNode.Name)
                                {
                                    // InnerText joins the text of all descendants of the element.
                                    case "result":
                                        responseProperties_.result_ = childNode.InnerText;
                                        break;
                                    case "versioncode":
                                        responseProperties_.versionCode_ = childNode.InnerText;
                                        break;
                                    case "versionname":
                                        responseProperties_.versionName_ = childNode.InnerText;
                                        break;
                                    case "url":
                                        responseProperties_.downloadURL_ = childNode.InnerText;
                                        break;
                                    case "updatetime":
                                        responseProperties_.updateTime_ = childNode.InnerText;
                                        break;
                                    case "rescode":
                                        responseProperties_.resCode_ = childNode.InnerText;
                                        break;
                                    default:
                                        break;

                                }
                            }

                            // Check If Valid as Version
                            if (IsValidServerResponse())
                            {
                                // Compared part by part as numbers, so "1.10" is above "1.9". A
                                // version that is not numbers and dots gives E_Failed. A current
                                // version above the server's gives E_Unknown.
                                int compared = new Version(CurrentVersion).CompareTo(new Version(ServerResponseProperties.versionName_));
                                // The comparison uses versionname, not versioncode. System.Version
                                // treats a missing part as lower than zero, so current "1.2"
                                // against server "1.2.0" compares below and gives
                                // S_NewVersionFound.
                                if (compared == 0)
                                {
                                    status = VersionCheckStatus.S_LatestVersion;
                                }
                                else if (compared < 0)
                                {
                                    status = VersionCheckStatus.S_NewVersionFound;
                                }
                                else if (compared > 0)
                                {
                                    status = VersionCheckStatus.E_Unknown;
                                }
                            }
                        }
                    }
                }
            }
            catch (XmlException)
            {
            }
            catch (System.Exception)
            {
            }

            return status;
        }
    }
}
