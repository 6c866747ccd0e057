// Stand-in for the maker's CYVITIX.Telephony.Contract package (not served): the telephony service
// contract, of which the UAM module only names the type for its discovery wrapper.
using System.ServiceModel;

namespace CYVITIX.Telephony.Contract.Services;

[ServiceContract]
public interface IRocketCellService
{
}
