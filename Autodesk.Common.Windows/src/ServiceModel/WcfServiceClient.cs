using System;
using System.ServiceModel;
using System.Threading.Tasks;

namespace Autodesk.Common.Windows.ServiceModel
{

    /// <summary>
    /// Web Service Client with lazy loading
    /// </summary>
    /// <typeparam name="T">Type of Web Service Interface</typeparam>
    public sealed class WcfServiceClient<T> : IDisposable
    {
        private T m_wedgeServiceImpl;

        private ChannelFactory<T> m_factory;

        private readonly IWcfServiceBindingDetails m_bindingDetails;

        /// <summary>
        /// Gets the Wedge Service Implementation instance.
        /// </summary>
        /// <value>
        /// The wedge service impl.
        /// </value>
        /// <exception cref="System.InvalidOperationException"></exception>
        private T WedgeServiceImpl
        {
            get
            {
                var result = m_wedgeServiceImpl;
                if (result == null)
                {
                    // The message formats the field that was just found null, so the name part of
                    // the text comes out empty.
                    throw new InvalidOperationException(string.Format("{0} null unexpectedly", m_wedgeServiceImpl));
                }

                return result;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="WcfServiceClient{T}"/> class.
        /// </summary>
        /// <param name="bindingDetails">The binding details.</param>
        internal WcfServiceClient(IWcfServiceBindingDetails bindingDetails)
        {
            m_bindingDetails = bindingDetails;
        }

        /// <summary>
        /// Executes the operations of the Web Service methods, using the given Web service interface.
        /// </summary>
        /// <typeparam name="TResult"></typeparam>
        /// <param name="webServiceMethod">The web service method.</param>
        /// <returns></returns>
        /// <exception cref="System.Net.Sockets.SocketException"></exception>
        /// <exception cref="InvalidOperationException">WedgeServiceImpl null unexpectedly</exception>
        public async Task<TResult> ExecuteMethodAsync<TResult>(Func<T, TResult> webServiceMethod)
        {
            if (m_wedgeServiceImpl == null)
            {
                // next call SetUpClientChannelFactory may throw SocketException: No connection could be made because the target machine actively refused it
                // Let it propagat to caller... rather than handling here
                m_wedgeServiceImpl = SetUpClientChannelFactory();
            }

            // Only EndpointNotFoundException leads to a retry. Every other exception from the call
            // propagates from the first attempt.
            var first = await TrySendMessageToReceptionServiceAsync(webServiceMethod);
            if (!first.Item1)
            {
                // The channel is rebuilt from the existing factory, because the factory is created
                // only once. A retry therefore still uses the binding and Endpoint captured on
                // first use. The failed channel is aborted first.
                (m_wedgeServiceImpl as ICommunicationObject)?.Abort();
                m_wedgeServiceImpl = SetUpClientChannelFactory();

                var second = await TrySendMessageToReceptionServiceAsync(webServiceMethod);
                if (!second.Item1)
                {
                    // This is the second failure. The first failure's exception is discarded.
                    throw second.Item3;
                }

                return second.Item2;
            }

            return first.Item2;
        }

        /// <summary>
        /// The action is wrapped to return a dummy IntPtr.Zero, so it can share the retrying Func
        /// path.
        /// </summary>
        public Task ExecuteMethodAsync(Action<T> webServiceMethod)
        {
            return ExecuteMethodAsync(ToFunc(webServiceMethod));
        }

        private static Func<T, IntPtr> ToFunc(Action<T> action)
        {
            return t => {
                action(t);
                return IntPtr.Zero;
            };
        }

        private Tuple<bool, X, Exception> TrySendMessageToReceptionService<X>(Func<T, X> webServiceMethod)
        {
            Exception error = null;

            try
            {
                var result = webServiceMethod(WedgeServiceImpl);
                return Tuple.Create(true, result, error);
            }
            catch (EndpointNotFoundException ex)
            {
                error = ex;
            }

            return Tuple.Create(false, default(X), error);
        }

        private Task<Tuple<bool, X, Exception>> TrySendMessageToReceptionServiceAsync<X>(Func<T, X> webServiceMethod)
        {
            // The service call is synchronous, so it runs on a pool thread to keep the caller from
            // blocking.
            return Task.Run(() => TrySendMessageToReceptionService(webServiceMethod));
        }

        private T SetUpClientChannelFactory()
        {
            // Endpoint and binding are read on every call, but they are used only when the factory
            // does not exist yet.
            var endpoint = new EndpointAddress(m_bindingDetails.Endpoint);

            var binding = m_bindingDetails.CreateBinding();

            if (m_factory == null)
            {
                m_factory = new ChannelFactory<T>(binding, endpoint);
            }

            return m_factory.CreateChannel();
        }

        /// <summary>
        /// Close the WCF service client.
        /// </summary>
        public async Task CloseAsync()
        {
            // Normally the Web Service client will be closed when the process closes. We only
            // really needs to explictly close it if something has resurrected the ServiceClient
            // and we're trying to kill it off now;
            if (m_factory == null)
            {
                return;
            }

            await Task.Factory.FromAsync(m_factory.BeginClose, m_factory.EndClose, null);
            // Nulling the factory and its channel lets a later ExecuteMethodAsync build new ones.
            m_factory = null;
            m_wedgeServiceImpl = default(T);
        }

        /// <summary>
        /// Close the WCF service client.
        /// </summary>
        public void Dispose()
        {
            // Normally the Web Service client will be closed when the process closes. We only
            // really needs to explictly close it if something has resurrected the ServiceClient
            // and we're trying to kill it off now;
            if (m_factory != null)
            {
                m_factory.Close();
                m_factory = null;
                m_wedgeServiceImpl = default(T);
            }
        }
    }
}
