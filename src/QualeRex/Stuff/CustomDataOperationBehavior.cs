/*
 * An attribute that can be placed on a service operation as a WCF operation behavior. Each of its
 * four IOperationBehavior members has an empty body, so applying it adds no binding parameters,
 * changes no client or dispatch operation and always passes validation.
 */
using System;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;

namespace QualeRex.Stuff
{
    public class CustomDataOperationBehavior : Attribute, IOperationBehavior
    {
        public void AddBindingParameters(OperationDescription operationDescription,
                BindingParameterCollection bindingParameters)
        { }

        public void ApplyClientBehavior(OperationDescription operationDescription,
                        ClientOperation clientOperation)
        { }

        public void ApplyDispatchBehavior(OperationDescription operationDescription,
                        DispatchOperation dispatchOperation)
        { }

        public void Validate(OperationDescription operationDescription)
        { }
    }
}
