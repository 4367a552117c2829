/*
 * Supplies WCF bindings for a service and its metadata exchange endpoint, lists candidate endpoint
 * addresses, and records which one a caller used.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.ServiceModel.Channels;

namespace Autodesk.Common.Windows.ServiceModel
{
    public interface IWcfServiceBindingDetails
    {
        Binding CreateBinding();
        Binding CreateMexBinding();
        IEnumerable<Uri> PossibleEndpoints();
        void UsedEndpoint(Uri endpointUsed);
        Uri Endpoint { get; }
    }
}
