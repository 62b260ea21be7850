// Stand-in for the federal portal and regional centre (РЦОИ) servers: what keeps a host serving when a
// client drops a request part-way. Mono's WCF reads a request and writes its answer on a pool thread that
// catches nothing, so a connection reset or disposed there ended the whole process.
using System;
using System.IO;
using System.ServiceModel;
using System.ServiceModel.Channels;

namespace StandInServers
{
    /// <summary>
    /// A binding element above the transport: a request that can no longer be read ends only the
    /// channel that read it (the host then accepts a new one), and an answer its connection can no
    /// longer take is dropped. Each such request is told in the log.
    /// </summary>
    public class DroppedRequests : BindingElement
    {
        private readonly TextWriter _log;

        public DroppedRequests(TextWriter log)
        {
            _log = log;
        }

        /// <summary>The host's endpoints, with this element put above their transport.</summary>
        public static void Apply(ServiceHost host, TextWriter log)
        {
            foreach (var endpoint in host.Description.Endpoints)
            {
                var binding = new CustomBinding(endpoint.Binding);
                binding.Elements.Insert(binding.Elements.Count - 1, new DroppedRequests(log));
                endpoint.Binding = binding;
            }
        }

        public override BindingElement Clone() => new DroppedRequests(_log);

        public override T GetProperty<T>(BindingContext context) => context.GetInnerProperty<T>();

        public override bool CanBuildChannelListener<TChannel>(BindingContext context)
        {
            return typeof(TChannel) == typeof(IReplyChannel) && context.CanBuildInnerChannelListener<TChannel>();
        }

        public override IChannelListener<TChannel> BuildChannelListener<TChannel>(BindingContext context)
        {
            return (IChannelListener<TChannel>)new Listener(context.BuildInnerChannelListener<IReplyChannel>(), _log);
        }

        private static void Log(TextWriter log, string what, Exception e)
        {
            log.WriteLine($"{DateTime.Now:HH:mm:ss} {what}: {e.GetBaseException().Message}");
        }

        private class Listener : ChannelListenerBase<IReplyChannel>
        {
            private readonly IChannelListener<IReplyChannel> _inner;
            private readonly TextWriter _log;

            public Listener(IChannelListener<IReplyChannel> inner, TextWriter log)
            {
                _inner = inner;
                _log = log;
            }

            public override Uri Uri => _inner.Uri;

            public override T GetProperty<T>() => _inner.GetProperty<T>();

            protected override IReplyChannel OnAcceptChannel(TimeSpan timeout) => Wrap(_inner.AcceptChannel(timeout));

            protected override IAsyncResult OnBeginAcceptChannel(TimeSpan timeout, AsyncCallback callback, object state)
            {
                return _inner.BeginAcceptChannel(timeout, callback, state);
            }

            protected override IReplyChannel OnEndAcceptChannel(IAsyncResult result) => Wrap(_inner.EndAcceptChannel(result));

            protected override bool OnWaitForChannel(TimeSpan timeout) => _inner.WaitForChannel(timeout);

            protected override IAsyncResult OnBeginWaitForChannel(TimeSpan timeout, AsyncCallback callback, object state)
            {
                return _inner.BeginWaitForChannel(timeout, callback, state);
            }

            protected override bool OnEndWaitForChannel(IAsyncResult result) => _inner.EndWaitForChannel(result);

            protected override void OnOpen(TimeSpan timeout) => _inner.Open(timeout);

            protected override IAsyncResult OnBeginOpen(TimeSpan timeout, AsyncCallback callback, object state)
            {
                return _inner.BeginOpen(timeout, callback, state);
            }

            protected override void OnEndOpen(IAsyncResult result) => _inner.EndOpen(result);

            protected override void OnClose(TimeSpan timeout) => _inner.Close(timeout);

            protected override IAsyncResult OnBeginClose(TimeSpan timeout, AsyncCallback callback, object state)
            {
                return _inner.BeginClose(timeout, callback, state);
            }

            protected override void OnEndClose(IAsyncResult result) => _inner.EndClose(result);

            protected override void OnAbort() => _inner.Abort();

            private IReplyChannel Wrap(IReplyChannel channel) => channel == null ? null : new Channel(this, channel, _log);
        }

        private class Channel : ChannelBase, IReplyChannel
        {
            private readonly IReplyChannel _inner;
            private readonly TextWriter _log;

            public Channel(ChannelManagerBase manager, IReplyChannel inner, TextWriter log) : base(manager)
            {
                _inner = inner;
                _log = log;
            }

            public EndpointAddress LocalAddress => _inner.LocalAddress;

            public override T GetProperty<T>() => _inner.GetProperty<T>();

            public RequestContext ReceiveRequest() => Wrap(_inner.ReceiveRequest());

            public RequestContext ReceiveRequest(TimeSpan timeout) => Wrap(_inner.ReceiveRequest(timeout));

            public IAsyncResult BeginReceiveRequest(AsyncCallback callback, object state) => _inner.BeginReceiveRequest(callback, state);

            public IAsyncResult BeginReceiveRequest(TimeSpan timeout, AsyncCallback callback, object state)
            {
                return _inner.BeginReceiveRequest(timeout, callback, state);
            }

            public RequestContext EndReceiveRequest(IAsyncResult result) => Wrap(_inner.EndReceiveRequest(result));

            public bool TryReceiveRequest(TimeSpan timeout, out RequestContext context)
            {
                return Received((out RequestContext request) => _inner.TryReceiveRequest(timeout, out request), out context);
            }

            public IAsyncResult BeginTryReceiveRequest(TimeSpan timeout, AsyncCallback callback, object state)
            {
                return _inner.BeginTryReceiveRequest(timeout, callback, state);
            }

            public bool EndTryReceiveRequest(IAsyncResult result, out RequestContext context)
            {
                return Received((out RequestContext request) => _inner.EndTryReceiveRequest(result, out request), out context);
            }

            public bool WaitForRequest(TimeSpan timeout) => _inner.WaitForRequest(timeout);

            public IAsyncResult BeginWaitForRequest(TimeSpan timeout, AsyncCallback callback, object state)
            {
                return _inner.BeginWaitForRequest(timeout, callback, state);
            }

            public bool EndWaitForRequest(IAsyncResult result) => _inner.EndWaitForRequest(result);

            protected override void OnOpen(TimeSpan timeout) => _inner.Open(timeout);

            protected override IAsyncResult OnBeginOpen(TimeSpan timeout, AsyncCallback callback, object state)
            {
                return _inner.BeginOpen(timeout, callback, state);
            }

            protected override void OnEndOpen(IAsyncResult result) => _inner.EndOpen(result);

            /// <summary>
            /// Where the inner channel's Close would throw on a dropped connection, this aborts it
            /// instead and returns normally; only this synchronous close and EndClose are guarded.
            /// </summary>
            protected override void OnClose(TimeSpan timeout) => Safely(() => _inner.Close(timeout), _ => _inner.Abort());

            protected override IAsyncResult OnBeginClose(TimeSpan timeout, AsyncCallback callback, object state)
            {
                return _inner.BeginClose(timeout, callback, state);
            }

            protected override void OnEndClose(IAsyncResult result) => Safely(() => _inner.EndClose(result), _ => _inner.Abort());

            protected override void OnAbort() => _inner.Abort();

            private RequestContext Wrap(RequestContext context) => context == null ? null : new Context(context, _log);

            /// <summary>False for a request that could not be read: the host closes this channel then.</summary>
            private bool Received(Receive receive, out RequestContext context)
            {
                context = null;
                try
                {
                    var received = receive(out var request);
                    context = Wrap(request);
                    return received;
                }
                catch (Exception e)
                {
                    Log(_log, "запрос не прочитан", e);
                    // Unlike the inner channel's TryReceiveRequest, which throws when a read
                    // fails, this logs the failure and reports false with a null context.
                    return false;
                }
            }

            private delegate bool Receive(out RequestContext request);
        }

        /// <summary>A request whose answer, or its closing, fails on a connection the client dropped.</summary>
        private class Context : RequestContext
        {
            private readonly RequestContext _inner;
            private readonly TextWriter _log;

            public Context(RequestContext inner, TextWriter log)
            {
                _inner = inner;
                _log = log;
            }

            public override Message RequestMessage => _inner.RequestMessage;

            public override void Abort() => _inner.Abort();

            /// <summary>
            /// A failed close falls back to Abort without a log line, where the inner context would
            /// throw.
            /// </summary>
            public override void Close() => Safely(_inner.Close, _ => _inner.Abort());

            public override void Close(TimeSpan timeout) => Safely(() => _inner.Close(timeout), _ => _inner.Abort());

            /// <summary>
            /// A failed reply is logged and dropped, while the inner RequestContext.Reply would
            /// throw it back to the dispatcher; the BeginReply path is passed through unguarded.
            /// </summary>
            public override void Reply(Message message) => Safely(() => _inner.Reply(message), e => Log(_log, "ответ не передан", e));

            public override void Reply(Message message, TimeSpan timeout)
            {
                Safely(() => _inner.Reply(message, timeout), e => Log(_log, "ответ не передан", e));
            }

            public override IAsyncResult BeginReply(Message message, AsyncCallback callback, object state)
            {
                return _inner.BeginReply(message, callback, state);
            }

            public override IAsyncResult BeginReply(Message message, TimeSpan timeout, AsyncCallback callback, object state)
            {
                return _inner.BeginReply(message, timeout, callback, state);
            }

            public override void EndReply(IAsyncResult result) => _inner.EndReply(result);
        }

        /// <summary>The action, or, when its connection fails it, the fallback instead.</summary>
        private static void Safely(Action action, Action<Exception> fallback)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                try
                {
                    fallback(e);
                }
                catch (Exception)
                {
                    // The connection is gone already.
                }
            }
        }
    }
}
