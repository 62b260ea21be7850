using System;
using System.Reflection;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Threading;

namespace Evvetia.DataTransfer.HttpBindings
{
    /// <summary>
    /// A WCF channel whose calls run without the caller's synchronization context: under Mono a call
    /// made on a window's thread would otherwise wait for its own request (its TLS handshake
    /// continues on that thread). The channel's other interfaces (ICommunicationObject) pass through.
    /// </summary>
    public class ContextFreeChannel : RealProxy, IRemotingTypeInfo
    {
        private readonly object _channel;

        private ContextFreeChannel(object channel) : base(typeof(MarshalByRefObject))
        {
            _channel = channel;
        }

        public static T Wrap<T>(T channel)
        {
            return (T)new ContextFreeChannel(channel).GetTransparentProxy();
        }

        public string TypeName { get; set; }

        public bool CanCastTo(Type fromType, object o) => fromType.IsInstanceOfType(_channel);

        public override IMessage Invoke(IMessage msg)
        {
            var call = (IMethodCallMessage)msg;
            var context = SynchronizationContext.Current;
            SynchronizationContext.SetSynchronizationContext(null);
            try
            {
                var args = call.Args;
                var result = call.MethodBase.Invoke(_channel, args);
                return new ReturnMessage(result, args, args.Length, call.LogicalCallContext, call);
            }
            catch (TargetInvocationException e)
            {
                return new ReturnMessage(e.InnerException, call);
            }
            finally
            {
                SynchronizationContext.SetSynchronizationContext(context);
            }
        }
    }
}
