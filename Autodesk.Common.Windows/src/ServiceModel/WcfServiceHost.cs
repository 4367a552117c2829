using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Description;
using System.Threading.Tasks;
using Autodesk.Common.Logging;

namespace Autodesk.Common.Windows.ServiceModel
{
    /// <summary>
    /// Wrapper class around .NET
    /// <see cref="System.ServiceModel.ServiceHost"/> that exposes asynchronous
    /// versions of its public methods.
    /// </summary>
    public sealed class WcfServiceHost : IDisposable
    {
        /// <summary>
        /// The same instance serves every call, because ServiceHost is built from this object
        /// rather than from a type.
        /// </summary>
        private readonly object m_singletonInstance;
        private readonly IEnumerable<Type> m_implementedContracts;
        private System.ServiceModel.ServiceHost m_serviceHost;
        private readonly bool m_useMetadataExchange;
        private readonly IWcfServiceBindingDetails m_bindingDetails;
        private readonly bool m_currentUserOnly;
        private readonly ILogger m_logger;
        /// <summary>
        /// This may be null, and then no extra behaviors are added.
        /// </summary>
        private IEnumerable<IServiceBehavior> m_serviceBehaviors;

        internal WcfServiceHost(
            object singletonInstance,
            IEnumerable<Type> implementedContracts,
            IWcfServiceBindingDetails bindingDetails,
            ILogger logger,
            bool useMetadataExchange,
            bool currentUserOnly,
            IEnumerable<IServiceBehavior> serviceBehaviors)
        {
            m_singletonInstance = singletonInstance;
            m_implementedContracts = implementedContracts;
            m_useMetadataExchange = useMetadataExchange;
            m_bindingDetails = bindingDetails;
            m_currentUserOnly = currentUserOnly;
            m_logger = logger;
            m_serviceBehaviors = serviceBehaviors;
        }

        /// <summary>
        /// Open this WCF service host.
        /// </summary>
        public async Task StartAsync()
        {
            // One binding is shared by every candidate address and every contract endpoint.
            var binding = m_bindingDetails.CreateBinding();

            // Createing a ServiceHost could cause an AddressAlreadyInUseException, in which
            // case we move on to the next candidate URI. The Uri candidates need to be
            // unique for each machine so we don't collide with another instance of Reception
            // running (either by another user or another version of Reception installed
            // to this machine).
            var uriCandidates = m_bindingDetails.PossibleEndpoints().ToList();

            // The loop stops at the first address that opens. If every candidate fails with a
            // caught exception, the last failure is rethrown. An empty candidate list leaves no
            // host and throws nothing.
            for (var uriIndex = 0; uriIndex < uriCandidates.Count; ++uriIndex)
            {
                // A fresh host is built on each pass, because a host whose endpoint setup or open
                // failed is not reused. The host from a failed attempt is aborted before it is
                // replaced.
                if (uriIndex > 0)
                {
                    m_serviceHost.Abort();
                }
                m_serviceHost = new ServiceHost(m_singletonInstance);

                // Try to set a shorter timeout for closing... because why not.
                // This could throw, but no biggie... we can ignore.
                try
                {
                    // A one-second close timeout keeps Dispose and StopAsync from blocking for the
                    // default timeout.
                    m_serviceHost.CloseTimeout = new TimeSpan(0, 0, 1);
                }
                catch
                {
                    /* ignore this exception */
                }

                var endpointUri = uriCandidates[uriIndex];
                try
                {
                    foreach (var contractType in m_implementedContracts)
                    {
                        m_serviceHost.AddServiceEndpoint(contractType, binding, endpointUri);
                    }

                    if (m_useMetadataExchange)
                    {
                        var behaviors = m_serviceHost.Description.Behaviors;
                        var smb = behaviors.Find<ServiceMetadataBehavior>();
                        if (smb == null)
                        {
                            smb = new ServiceMetadataBehavior();
                            behaviors.Add(smb);
                        }

                        var mexEndpointUri = new Uri(endpointUri.AbsoluteUri + "/mex");
                        var mexBinding = m_bindingDetails.CreateMexBinding();
                        m_serviceHost.AddServiceEndpoint(typeof(IMetadataExchange), mexBinding, mexEndpointUri);
                    }

                    if (m_serviceBehaviors != null)
                    {
                        foreach(var serviceBehavior in m_serviceBehaviors)
                        {
                            m_serviceHost.Description.Behaviors.Add(serviceBehavior);
                        }
                    }

                    if(m_currentUserOnly)
                    {
                        // Both authorization settings are made before the open call, because a
                        // host cannot be reconfigured once it is opened.
                        m_serviceHost.Authorization.PrincipalPermissionMode = PrincipalPermissionMode.UseAspNetRoles;
                        m_serviceHost.Authorization.ServiceAuthorizationManager = new CurrentUserOnlyAuthorizationManager(m_logger);
                    }

                    await Task.Factory.FromAsync(m_serviceHost.BeginOpen(null, null), m_serviceHost.EndOpen);
                    // The binding details learn which address won only after the open succeeds, so
                    // clients can be pointed at it.
                    m_bindingDetails.UsedEndpoint(endpointUri);

                    break;
                }
                catch (AddressAlreadyInUseException)
                {
                    // Only the last candidate rethrows. Earlier failures are dropped silently.
                    if (uriIndex == uriCandidates.Count - 1)
                    {
                        // We tried all possible Uri prefixes. Time to give up.
                        throw;
                    }

                    // Continue and try another candidate.
                    continue;
                }
                catch (InvalidOperationException)
                {
                    // Having a multiple endpoints with the same URI will raise this exception. We
                    // work around this by building a generator for possible network addresses based
                    // on the machine name. If you see this exception, then a machine might be
                    // misconfigured.
                    if (uriIndex == uriCandidates.Count - 1)
                    {
                        // We tried all possible Uri prefixes. Time to give up.
                        throw;
                    }

                    // Continue and try another candidate.
                    continue;
                }
            }
        }

        /// <summary>
        /// Close this WCF service host.
        /// </summary>
        public async Task StopAsync()
        {
            // Close can block for up to CloseTimeout, so it runs on a pool thread.
            await Task.Run((Action)Dispose);
        }

        /// <summary>
        /// Close the WCF service host.
        /// </summary>
        public void Dispose()
        {
            if (m_serviceHost != null)
            {
                // A host whose open failed is faulted, and Close would throw on it.
                if (m_serviceHost.State == CommunicationState.Faulted)
                {
                    m_serviceHost.Abort();
                }
                else
                {
                    m_serviceHost.Close();
                }
                // Clearing the field makes a second Dispose or StopAsync a no-op.
                m_serviceHost = null;
            }
        }
    }
}
