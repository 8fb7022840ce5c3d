// Stand-in for the IXNEDOR WCF entity services that AlreDor.BL's synchronizer calls (the client contracts
// <X>ServiceReference.I<X>Service of AlreDor.BL), all on one net.tcp endpoint, net.tcp://127.0.0.1:PORT/ (a customBinding of
// binaryMessageEncoding and tcpTransport: Mono's netTcpBinding client leaves an ambient transaction behind, which the
// database connections then enlist in), told apart by their operations' actions. Each client session loads the entities of its service from a JSON file
// ({"Currency":[{...}],"Bank":[...],...}: the data contract's members); Load and ReLoad read the file, GetAllLoaded
// answers what the session loaded. An entity without a RowVersion gets the hash of its record, so an edited record
// gets a new version. Other operations answer a fault.
// Usage: mono IxnedorServices.exe PORT DATA.json
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Security.Cryptography;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Text;
using System.Threading;
using System.Xml;
using AlreDor.BL.CountryServiceReference;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace IxnedorServices
{
    [ServiceContract(SessionMode = SessionMode.Required)]
    public interface IEntityService
    {
        [OperationContract(Action = "*", ReplyAction = "*")]
        Message Process(Message request);
    }

    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerSession, AddressFilterMode = AddressFilterMode.Any)]
    public class EntityService : IEntityService
    {
        internal static string DataFile;
        private Array _loaded;

        public Message Process(Message request)
        {
            var action = request.Headers.Action;
            var operation = action.Substring(action.LastIndexOf('/') + 1);
            var contract = Program.Contracts(typeof(ICountryService).Assembly).Single(c => Action(c).StartsWith(action.Substring(0, action.Length - operation.Length)));
            var type = contract.GetMethod("GetAllLoaded").ReturnType;
            if (operation == "Load" || operation == "ReLoad")
                _loaded = Read(contract.Name.Substring(1, contract.Name.Length - "IService".Length), type);
            else if (operation != "GetAllLoaded")
                throw new FaultException($"{operation} is not served by the IXNEDOR stand-in.");
            return Message.CreateMessage(request.Version, action + "Response", new Body(operation, operation == "GetAllLoaded" ? _loaded ?? Array.CreateInstance(type.GetElementType(), 0) : null, type));
        }

        private static string Action(Type contract) => contract.GetMethod("Load").GetCustomAttribute<OperationContractAttribute>().Action;

        private static Array Read(string entity, Type type)
        {
            var items = (JArray)JObject.Parse(File.ReadAllText(DataFile))[entity] ?? new JArray();
            var result = Array.CreateInstance(type.GetElementType(), items.Count);
            for (var i = 0; i < items.Count; i++)
            {
                var item = (BaseEntity)items[i].ToObject(type.GetElementType());
                if (item.RowVersion == null)
                    using (var sha = SHA1.Create())
                        item.RowVersion = sha.ComputeHash(Encoding.UTF8.GetBytes(items[i].ToString(Newtonsoft.Json.Formatting.None)));
                result.SetValue(item, i);
            }
            return result;
        }

        private class Body : BodyWriter
        {
            private readonly string _operation;
            private readonly Array _result;
            private readonly Type _type;

            public Body(string operation, Array result, Type type) : base(true)
            {
                _operation = operation;
                _result = result;
                _type = type;
            }

            protected override void OnWriteBodyContents(XmlDictionaryWriter writer)
            {
                writer.WriteStartElement(_operation + "Response", "http://tempuri.org/");
                if (_result != null)
                    new DataContractSerializer(_type, _operation + "Result", "http://tempuri.org/").WriteObject(writer, _result);
                writer.WriteEndElement();
            }
        }
    }

    public static class Program
    {
        static void Main(string[] args)
        {
            Start(int.Parse(args[0]), args[1]);
            Console.WriteLine("IXNEDOR stand-in listening on net.tcp://127.0.0.1:" + args[0] + "/");
            Thread.Sleep(Timeout.Infinite);
        }

        internal static Type[] Contracts(Assembly assembly) =>
            assembly.GetTypes().Where(t => t.IsInterface && t.GetCustomAttribute<ServiceContractAttribute>()?.ConfigurationName == t.Namespace.Split('.').Last() + "." + t.Name && t.GetMethod("Load") != null).ToArray();

        /// <summary>Serves the IXNEDOR entity services of AlreDor.BL's contracts on the port, from the data file.</summary>
        public static ServiceHost Start(int port, string dataFile)
        {
            EntityService.DataFile = Path.GetFullPath(dataFile);
            var host = new ServiceHost(typeof(EntityService));
            host.AddServiceEndpoint(typeof(IEntityService), new CustomBinding(new BinaryMessageEncodingBindingElement(), new TcpTransportBindingElement()), $"net.tcp://127.0.0.1:{port}/");
            host.Open();
            return host;
        }
    }
}
