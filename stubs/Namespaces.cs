// Stand-ins for two namespaces that the scripts name in using directives (a JSON helper and the AP
// plug-in's objects); nothing in them is called, so they stay empty.
namespace MiniJSON
{
}

namespace APAdNetworkObjects.Scripts
{
}
