/*
 * Wraps one shared HttpClient to talk to a server's /Token and /api/graphql endpoints, plus a
 * licence lookup by e-mail and a local text log. SetAccessToken must run first: it stores the
 * server URL that every GraphQL method builds on and installs the bearer header that later
 * requests carry. RegisterTerminal returns a terminal id, which the ticket methods then take as
 * terminalId; each of them posts a mutation as a JSON object with a single "query" field. A 401
 * reply makes every GraphQL call throw, and all but RegisterTerminal also empty the stored token.
 * Some calls are async, while others block on .Result.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace VellaTro
{
    class SybenoHttpClient
    {
        private static SybenoHttpClient _instance = null;

        /// <summary>
        /// Created lazily on first read through the private constructor, so callers share one
        /// instance and therefore one _client, token and server URL.
        /// </summary>
        public static SybenoHttpClient Instance
        {

            get
            {
                if (_instance == null)
                {
                    _instance = new SybenoHttpClient(true);
                }

                return _instance;
            }
        }

        /// <summary>
        /// Set by SetAccessToken from the token reply and emptied by IfUnauthorizedResponded; the
        /// value actually sent is the copy placed in _client's default Authorization header.
        /// </summary>
        public String _accessToken;
        /// <summary>
        /// One HttpClient for every request; its DefaultRequestHeaders are shared state, so what
        /// SetAccessToken adds and GetOKCList clears affects all later calls.
        /// </summary>
        HttpClient _client = new HttpClient();
        private string _username;
        /// <summary>
        /// Copied from SetAccessToken's arguments; _serverUrl is the base of every /api/graphql
        /// URL, so the GraphQL methods depend on SetAccessToken having run.
        /// </summary>
        private string _serverUrl;
        private string _password;
        private string _clientId;

        private SybenoHttpClient(bool selfControlledInstantiation)
        {
        }

        /*
         * Kullanıcı Log
         */

        public void logging(string log)
        {
            // Form1.LOCKED serves as a re-entry guard around the log file: a message that arrives
            // while it is set is dropped, not queued or retried.
            if (Form1.LOCKED)
            {
                return;
            }

            Form1.LOCKED = true;
            try
            {
                // Opens log.txt relative to the current working directory in append mode and adds
                // one line prefixed with the local time; the / in the format is replaced by the
                // current culture's date separator.
                using (System.IO.StreamWriter file = new System.IO.StreamWriter("log.txt", true))
                {
                    file.WriteLine(DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss") + " " + log);
                }
            }
            finally
            {
                // Resetting in finally means a failed open or write does not leave the flag set
                // and silence all later logging.
                Form1.LOCKED = false;
            }
        }


        /// <summary>
        /// Asks the licence service for the records tied to email and returns the distinct
        /// registration_number values found in the extra_data lists of all results; repeated
        /// numbers collapse in the HashSet.
        /// </summary>
        public async Task<HashSet<string>> GetOKCList(string email)
        {

            HashSet<string> okcler = new HashSet<string>();

            var str = String.Empty;
            String sUrl = "https://cpapi.licensing.example/customer-licenses/?format=json&license_email=" + email + "&license_key=SybenoTSMIntegration";

            // Clearing the default headers also removes the bearer Authorization set by
            // SetAccessToken, so GraphQL calls made after this one go out without it until
            // SetAccessToken runs again.
            _client.DefaultRequestHeaders?.Clear();

            using (var reqMessage = new HttpRequestMessage(HttpMethod.Get, sUrl))
            {
                reqMessage.Headers.Add("Accept-Encoding", "gzip");
                using (HttpResponseMessage response = await _client.SendAsync(reqMessage))
                using (Stream receiveStream = await response.Content.ReadAsStreamAsync())
                using (var readStream = new StreamReader(receiveStream))
                {
                    str = readStream.ReadToEnd();
                }
            }

            // The status code is not checked; whatever body came back is parsed here, and a
            // non-JSON body makes JObject.Parse throw.
            var jsonObj = JObject.Parse(str);
            // Expected shape: results is an array whose items each hold an extra_data array of
            // key/value pairs; an entry with key registration_number and value AB123 adds "AB123".
            foreach (var datas in jsonObj["results"])
            {
                foreach (var okc_info in datas["extra_data"])
                {

                    if (okc_info["key"].ToString() == "registration_number")
                    {

                        okcler.Add(okc_info["value"].ToString());


                    }

                }
            }

           

            // This check runs after the loops, so an empty results list adds nothing and then
            // throws here; a reply with no count field throws a NullReferenceException instead.
            if (Convert.ToInt16(jsonObj["count"].ToString()) == 0)
            {
                throw new Exception("Not found.");
            }

            return okcler;
        }

        /// <summary>
        /// Performs a password grant against serverUrl/Token, sending form fields with an empty
        /// client_secret, and must precede every GraphQL call because it stores the server URL and
        /// sets the bearer header.
        /// </summary>
        public async Task SetAccessToken(String serverUrl, String username, String password, String clientId)
        {
            // The fields are assigned before the request, so they keep the new values even if the
            // token request then fails.
            _serverUrl = serverUrl;
            _username = username;
            _password = password;
            _clientId = clientId;
            string url = serverUrl + "/Token";

            var values = new Dictionary<string, string>
            {
                { "grant_type", "password" },
                { "username", username },
                { "password", password},
                { "client_id", clientId},
                { "client_secret", ""}
            };


            using (var postContent = new FormUrlEncodedContent(values))
            {
                using (HttpResponseMessage response = await _client.PostAsync(url, postContent))
                {
                    // Any non-2xx reply throws HttpRequestException here, leaving _accessToken and
                    // the Authorization header as they were.
                    response.EnsureSuccessStatusCode();

                    using (HttpContent httpContent = response.Content)
                    {
                        var tokenBytes = await httpContent.ReadAsByteArrayAsync();
                        var tokens = JObject.Parse(Encoding.ASCII.GetString(tokenBytes));
                        // A reply without access_token makes GetValue return null, and ToString
                        // then throws a NullReferenceException.
                        _accessToken = tokens.GetValue("access_token").ToString();
                    }

                }


            }

            // Installing the token as a default header is what authenticates every later request
            // made through _client.
            _client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", _accessToken);

        }

        /// <summary>
        /// Registers the given user, ticket type, terminal and department with the server and
        /// returns the terminal id the ticket methods expect; each argument is placed as-is inside
        /// a quoted GraphQL string literal.
        /// </summary>
        public async Task<String> RegisterTerminal(String kullanici, String adisyon_tipi, String terminal, String departman)
        {
            var str = String.Empty;
            Dictionary<string, string> kv = new Dictionary<string, string>();
            kv.Add("query", "mutation m {registerTerminal(user:\"" + kullanici + "\",ticketType:\"" + adisyon_tipi + "\",terminal:\"" + terminal + "\",department:\"" + departman + "\") }");
            // The mutation text becomes the JSON body {"query": "..."}, with JsonConvert escaping
            // its inner quotes.
            string kv_str = JsonConvert.SerializeObject(kv);

            using (var reqMessage = new HttpRequestMessage(HttpMethod.Post, _serverUrl + @"/api/graphql"))
            {
                reqMessage.Content = new StringContent(kv_str, Encoding.UTF8, "application/json");

                using (HttpResponseMessage response = await _client.SendAsync(reqMessage))
                {


                    // A 400 body is logged only in debug mode, then the call throws.
                    if (response.StatusCode == System.Net.HttpStatusCode.BadRequest)
                    {
                        var body = await response.Content.ReadAsStringAsync();

                        if (Form1.debugmode == "1")
                        {
                            logging(body);
                        }

                        throw new Exception(response.StatusCode.ToString());
                    }

                    // Unlike the ticket methods, a 401 here throws without emptying _accessToken.
                    if (response.StatusCode == System.Net.HttpStatusCode.Unauthorized)
                    {
                        throw new Exception(response.StatusCode.ToString());
                    }

                    str = await response.Content.ReadAsStringAsync();

                    // Reads data.registerTerminal and strips every brace, so a returned value of
                    // {a1b2} becomes a1b2; a reply lacking that field throws instead of returning.
                    str = JObject.Parse(JObject.Parse(str).GetValue("data").ToString()).GetValue("registerTerminal").ToString().Replace("{","").Replace("}","");

                    //terminalId alıyor

                    return str;

                    
                    
                }
            }

        }

        /// <summary>
        /// Loads ticket ticketId onto the terminal; because ticketId is dynamic, a null becomes an
        /// empty string between the quotes. Only a 401 counts as failure, and the body is read and
        /// dropped.
        /// </summary>
        public async Task LoadTerminalTicket(String terminalId, dynamic ticketId)
        {

            Dictionary<string, string> kv = new Dictionary<string, string>();
            kv.Add("query", "mutation m {loadTerminalTicket(terminalId:\"" + terminalId + "\", ticketId:\"" + ticketId?.ToString() + "\"){id}}");
            string kv_str = JsonConvert.SerializeObject(kv);

            using (var reqMessage = new HttpRequestMessage(HttpMethod.Post, _serverUrl + @"/api/graphql"))
            {
                reqMessage.Content = new StringContent(kv_str, Encoding.UTF8, "application/json");

                using (HttpResponseMessage response = await _client.SendAsync(reqMessage))
                {
                    IfUnauthorizedResponded(response.StatusCode);
                    await response.Content.ReadAsStringAsync();
                }
            }
        }

        /// <summary>
        /// Tags the terminal's ticket; as in LoadTerminalTicket, only a 401 throws, and the
        /// returned id is discarded.
        /// </summary>
        public async Task UpdateTerminalTicket(String terminalId)
        {

            Dictionary<string, string> kv = new Dictionary<string, string>();
            // Tags the ticket with tag name TSM and value Sybeno.
            kv.Add("query", "mutation m {updateTerminalTicket (terminalId:\"" + terminalId + "\", tags:[{tagName:\"TSM\",tag:\"Sybeno\"}]){id}}");
            string kv_str = JsonConvert.SerializeObject(kv);

            using (var reqMessage = new HttpRequestMessage(HttpMethod.Post, _serverUrl + @"/api/graphql"))
            {
                reqMessage.Content = new StringContent(kv_str, Encoding.UTF8, "application/json");

                using (HttpResponseMessage response = await _client.SendAsync(reqMessage))
                {
                    IfUnauthorizedResponded(response.StatusCode);

                    await response.Content.ReadAsStringAsync();
                }
            }
        }

        /// <summary>
        /// Pays amount on the terminal's ticket, using paymentType as both the payment type name
        /// and the description, and asks the server to run its payment processors. It blocks on
        /// .Result, so the calling thread waits for the reply.
        /// </summary>
        public void PayTerminalTicket(string terminalId, string paymentType, dynamic amount)
        {
            
            // amount is spliced in unquoted through its ToString, so it must render as a GraphQL
            // number such as 25.5.
            string query = "mutation m {payTerminalTicket(terminalId:\""+ terminalId + "\", paymentTypeName:\""+ paymentType + "\",  description: \""+ paymentType + "\", executePaymentProcessors: true, amount :"+ amount +")}";
            
            var content = JsonConvert.SerializeObject(new Dictionary<string, string> { { "query", query } });
            
            using (var request = new HttpRequestMessage(HttpMethod.Post, $"{_serverUrl}/api/graphql"))
            {
                request.Content = new StringContent(content, Encoding.Unicode, "application/json");

                using (var response = _client.SendAsync(request).Result)
                {
                    IfUnauthorizedResponded(response.StatusCode);

                    var answer = response.Content.ReadAsStringAsync().Result;

                    // The reply is logged only when Form1.debugmode is "1"; otherwise it is read
                    // and discarded.
                    if (Form1.debugmode == "1")
                    {
                        logging(answer);
                    }

             
                }
            }
        }

        /// <summary>
        /// Runs the named automation command on the terminal's ticket with an empty value; the
        /// returned id is not used.
        /// </summary>
        public async Task ExecuteAutomationCommandForTerminalTicket(string terminalId, string command)
        {

            string query = "mutation m {executeAutomationCommandForTerminalTicket (terminalId:\"" + terminalId + "\", name:\"" + command + "\", value:\"\") {id}}";
            
            var content = JsonConvert.SerializeObject(new Dictionary<string, string> { { "query", query } });

            using (var reqMessage = new HttpRequestMessage(HttpMethod.Post, _serverUrl + @"/api/graphql"))
            {
                reqMessage.Content = new StringContent(content, Encoding.UTF8, "application/json");

                using (HttpResponseMessage response = await _client.SendAsync(reqMessage))
                {
                    IfUnauthorizedResponded(response.StatusCode);

                    await response.Content.ReadAsStringAsync();
                }
            }


        }

        /// <summary>
        /// Closes the terminal's ticket, blocking on .Result like PayTerminalTicket; the reply body
        /// is read but not inspected.
        /// </summary>
        public void CloseTerminalTicket(string terminalId)
        {

            string query = "mutation m {closeTerminalTicket(terminalId:\"" + terminalId + "\")}";
            
            var content = JsonConvert.SerializeObject(new Dictionary<string, string> { { "query", query } });

            using (var request = new HttpRequestMessage(HttpMethod.Post, $"{_serverUrl}/api/graphql"))
            {
                request.Content = new StringContent(content, Encoding.UTF8, "application/json");

                using (var response = _client.SendAsync(request).Result)
                {

                    IfUnauthorizedResponded(response.StatusCode);

                    var result = response.Content.ReadAsStringAsync().Result;
                }
            }
        }

        /// <summary>
        /// Sends postTicketRefreshMessage with a fixed id of 0 and blocks until the reply arrives;
        /// only a 401 is acted on.
        /// </summary>
        public void PostTicketRefreshMessage()
        {

            string query = "mutation m {postTicketRefreshMessage(id:0){id}}";

            var content = JsonConvert.SerializeObject(new Dictionary<string, string> { { "query", query } });

            using (var request = new HttpRequestMessage(HttpMethod.Post, $"{_serverUrl}/api/graphql"))
            {
                request.Content = new StringContent(content, Encoding.UTF8, "application/json");

                using (var response = _client.SendAsync(request).Result)
                {

                    IfUnauthorizedResponded(response.StatusCode);

                    var result = response.Content.ReadAsStringAsync().Result;
                }
            }
        }

        /// <summary>
        /// Shared 401 check for the ticket methods: it empties _accessToken and throws with the
        /// message "Unauthorized", while the Authorization header on _client keeps its old value
        /// until SetAccessToken replaces it.
        /// </summary>
        private void IfUnauthorizedResponded(System.Net.HttpStatusCode code)
        {
            if (code == System.Net.HttpStatusCode.Unauthorized)
            {
                _accessToken = string.Empty;
                throw new Exception(code.ToString());
            }
        }
    }
}
