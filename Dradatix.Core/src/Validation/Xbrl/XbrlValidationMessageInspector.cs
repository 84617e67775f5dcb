/*
 * Supplies a client message inspector whose hooks do nothing: replies and requests pass through
 * unchanged, and BeforeSendRequest returns no correlation state.
 */
namespace Dradatix.Core.Validation.Xbrl
{
  using System.ServiceModel.Dispatcher;

  using System.ServiceModel;
  using System.ServiceModel.Channels;

  internal class XbrlValidationMessageInspector : IClientMessageInspector
  {
    public void AfterReceiveReply(ref System.ServiceModel.Channels.Message reply, object correlationState)
    {
    }

    public object BeforeSendRequest(ref System.ServiceModel.Channels.Message request,
                                    System.ServiceModel.IClientChannel channel)
    {
      return null;
    }
  }
}
