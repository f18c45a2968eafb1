// A stand-in for the Calbenia server, written from the client's code (PrideTra), for running
// and testing the client here. This file: the reply document and the query string of a request.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml;

namespace CalbeniaServer
{
    // Thrown by a servlet to answer <result>FAILURE</result><message>why</message>.
    public class ServerFailure : Exception
    {
        public ServerFailure(string message) : base(message) { }

        public static void Require(bool condition, string message)
        {
            if (!condition) { throw new ServerFailure(message); }
        }
    }

    // Builds one reply: the XML declaration and one root element, whose children the client reads
    // by name. The XmlWriter escapes text and attribute values.
    public class Reply
    {
        public const string Declaration = "<?xml version=\"1.0\" encoding=\"UTF-8\"?>";

        private StringBuilder text = new StringBuilder();
        private XmlWriter writer;

        // The reply starts with the text elements given as name, value pairs.
        public Reply(params string[] pairs)
        {
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.OmitXmlDeclaration = true;
            // Line breaks in text go out as character references, so "\r\n" comes back as sent.
            settings.NewLineHandling = NewLineHandling.Entitize;
            writer = XmlWriter.Create(text, settings);
            writer.WriteStartElement("response");
            Elements(pairs);
        }

        // Opens an element; attributes come as name, value pairs, written in that order.
        public void Start(string name, params string[] attributes)
        {
            writer.WriteStartElement(name);
            for (int i = 0; i + 1 < attributes.Length; i += 2)
            {
                writer.WriteAttributeString(attributes[i], attributes[i + 1] ?? "");
            }
        }

        public void End() { writer.WriteEndElement(); }

        // Text elements given as name, value pairs, in that order.
        public void Elements(params string[] pairs)
        {
            for (int i = 0; i + 1 < pairs.Length; i += 2)
            {
                writer.WriteElementString(pairs[i], pairs[i + 1] ?? "");
            }
        }

        // An element holding only the text elements given as name, value pairs.
        public void Entry(string name, params string[] pairs)
        {
            Start(name);
            Elements(pairs);
            End();
        }

        // Closes every element still open and returns the whole document.
        public string Finish()
        {
            writer.WriteEndDocument();
            writer.Close();
            return Declaration + text.ToString();
        }

        // A whole reply of text elements given as name, value pairs.
        public static string Of(params string[] pairs) { return new Reply(pairs).Finish(); }

        public static string Success() { return Of("result", "SUCCESS"); }

        public static string Failure(string message) { return Of("result", "FAILURE", "message", message); }
    }

    // The decoded query string. A key may repeat; a missing key reads as "" (the client leaves
    // out keys whose values are blank).
    public class Query
    {
        private List<KeyValuePair<string, string>> pairs = new List<KeyValuePair<string, string>>();

        public Query(string rawUrl)
        {
            int mark = rawUrl.IndexOf('?');
            foreach (string pair in (mark < 0 ? "" : rawUrl.Substring(mark + 1)).Split('&').Where(p => p != ""))
            {
                int equals = pair.IndexOf('=');
                string key = equals < 0 ? pair : pair.Substring(0, equals);
                pairs.Add(new KeyValuePair<string, string>(Decode(key), equals < 0 ? "" : Decode(pair.Substring(equals + 1))));
            }
        }

        // The first value of the key, trimmed, or "".
        public string Get(string key) { return GetAll(key).FirstOrDefault() ?? ""; }

        // Every non-blank value of the key, trimmed, in the order sent.
        public List<string> GetAll(string key)
        {
            return pairs.Where(p => p.Key == key).Select(p => p.Value.Trim()).Where(v => v != "").ToList();
        }

        // Percent-decoding as UTF-8; '+' stays '+' (the client sends %2b for it). Characters that
        // XML cannot carry are dropped, so every stored text can be written back.
        private static string Decode(string text)
        {
            return new string(Uri.UnescapeDataString(text)
                .Where(c => c == '\t' || c == '\n' || c == '\r' || (c >= ' ' && c != '\uFFFE' && c != '\uFFFF')).ToArray());
        }
    }
}
