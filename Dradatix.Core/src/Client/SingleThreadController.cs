/*
 * Each of the four controller operations is passed on unchanged to the BaseController send method
 * of the same name, such as Lodge to SendLodgeRequest.
 */
namespace Dradatix.Core.Client
{
  using System.ServiceModel;
  using System.Security.Cryptography.X509Certificates;

  using Dradatix.Core.Security;
  using Dradatix.Core.Services;
  using Dradatix.Core.Configuration;
  using Dradatix.Core.PreLodge;
  using Dradatix.Core.Lodge;
  using Dradatix.Core.PreFill;
  using Dradatix.Core.Validation.Schema;
  using Dradatix.Core.Validation.Xbrl;

  /// <summary>
  /// Holds no state of its own; anything beyond this forwarding comes from BaseController.
  /// </summary>
  public class SingleThreadController : BaseController
  {
    public override void Lodge(StandardBusinessDocumentMessageType sbdm)
    {
      SendLodgeRequest(sbdm);
    }

    public override void PreLodge(StandardBusinessDocumentMessageType sbdm)
    {
      SendPreLodgeRequest(sbdm);
    }

    public override void PreFill(StandardBusinessDocumentMessageType sbdm)
    {
      SendPreFillRequest(sbdm);
    }

    public override void List(StandardBusinessDocumentMessageType sbdm)
    {
      SendListRequest(sbdm);
    }
  }
}
