// Stand-ins for namespaces that the scripts only name in using lines: nothing of them is called,
// so they hold nothing. QlmLicenseLib is a licence library: no check, no key.
namespace UnityEngine.Networking { }
namespace UnityEngine.XR { }
namespace SimpleFileBrowser { }
namespace SFB { }
namespace Ookii.Dialogs { }
namespace QlmLicenseLib { }
