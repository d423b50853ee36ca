// Stand-in for the host platform (not part of the scheduling module): namespaces the module's files import
// but use nothing from by name. Each holds one marker type so that its using line compiles.

namespace Welririx.Common
{
	/// <summary>Marks the namespace; nothing uses it.</summary>
	internal static class CommonNamespace { }
}

namespace Welririx.Configuration
{
	/// <summary>Marks the namespace; nothing uses it.</summary>
	internal static class ConfigurationNamespace { }
}

namespace Welririx.Core.Comms
{
	/// <summary>Marks the namespace; nothing uses it.</summary>
	internal static class CoreCommsNamespace { }
}

namespace Welririx.Core.ComponentModel
{
	/// <summary>Marks the namespace; nothing uses it.</summary>
	internal static class CoreComponentModelNamespace { }
}

namespace Welririx.Core.Configuration
{
	/// <summary>Marks the namespace; nothing uses it.</summary>
	internal static class CoreConfigurationNamespace { }
}

namespace Welririx.Core.Constants
{
	/// <summary>Marks the namespace; nothing uses it.</summary>
	internal static class CoreConstantsNamespace { }
}

namespace Welririx.Core.OLL
{
	/// <summary>Marks the namespace; nothing uses it.</summary>
	internal static class CoreOLLNamespace { }
}

namespace Welririx.Core.Objects
{
	/// <summary>Marks the namespace; nothing uses it.</summary>
	internal static class CoreObjectsNamespace { }
}

namespace Welririx.Core.Recordset
{
	/// <summary>Marks the namespace; nothing uses it.</summary>
	internal static class CoreRecordsetNamespace { }
}

namespace Welririx.Core.Reference
{
	/// <summary>Marks the namespace; nothing uses it.</summary>
	internal static class CoreReferenceNamespace { }
}

namespace Welririx.Core.Router
{
	/// <summary>Marks the namespace; nothing uses it.</summary>
	internal static class CoreRouterNamespace { }
}

namespace Welririx.Core.Security
{
	/// <summary>Marks the namespace; nothing uses it.</summary>
	internal static class CoreSecurityNamespace { }
}

namespace Welririx.Core.Utility
{
	/// <summary>Marks the namespace; nothing uses it.</summary>
	internal static class CoreUtilityNamespace { }
}

namespace Welririx.Core.Workflow
{
	/// <summary>Marks the namespace; nothing uses it.</summary>
	internal static class CoreWorkflowNamespace { }
}

namespace Welririx.Criteria
{
	/// <summary>Marks the namespace; nothing uses it.</summary>
	internal static class CriteriaNamespace { }
}

namespace Welririx.ERPLinking
{
	/// <summary>Marks the namespace; nothing uses it.</summary>
	internal static class ERPLinkingNamespace { }
}

namespace Welririx.LUM
{
	/// <summary>Marks the namespace; nothing uses it.</summary>
	internal static class LUMNamespace { }
}

namespace Welririx.LUM.EntityState
{
	/// <summary>Marks the namespace; nothing uses it.</summary>
	internal static class LUMEntityStateNamespace { }
}

namespace Welririx.LUM.Implementation
{
	/// <summary>Marks the namespace; nothing uses it.</summary>
	internal static class LUMImplementationNamespace { }
}

namespace Welririx.LUM.Update
{
	/// <summary>Marks the namespace; nothing uses it.</summary>
	internal static class LUMUpdateNamespace { }
}

namespace Welririx.Logging
{
	/// <summary>Marks the namespace; nothing uses it.</summary>
	internal static class LoggingNamespace { }
}

namespace Welririx.Net.TemplateEngine
{
	/// <summary>Marks the namespace; nothing uses it.</summary>
	internal static class NetTemplateEngineNamespace { }
}

namespace Welririx.Reporting
{
	/// <summary>Marks the namespace; nothing uses it.</summary>
	internal static class ReportingNamespace { }
}

namespace Welririx.ResourceType.Controller
{
	/// <summary>Marks the namespace; nothing uses it.</summary>
	internal static class ResourceTypeControllerNamespace { }
}

namespace Welririx.ResourcesManager.Common
{
	/// <summary>Marks the namespace; nothing uses it.</summary>
	internal static class ResourcesManagerCommonNamespace { }
}

namespace Welririx.ScheduledTask.business
{
	/// <summary>Marks the namespace; nothing uses it.</summary>
	internal static class ScheduledTaskBusinessNamespace { }
}

namespace Welririx.Security
{
	/// <summary>Marks the namespace; nothing uses it.</summary>
	internal static class SecurityNamespace { }
}

namespace Welririx.Security.Permissions
{
	/// <summary>Marks the namespace; nothing uses it.</summary>
	internal static class SecurityPermissionsNamespace { }
}

namespace Welririx.Spatial
{
	/// <summary>Marks the namespace; nothing uses it.</summary>
	internal static class SpatialNamespace { }
}

namespace Welririx.StaffResource.Controller
{
	/// <summary>Marks the namespace; nothing uses it.</summary>
	internal static class StaffResourceControllerNamespace { }
}

namespace Welririx.StaffResource.Controls.PageControllers
{
	/// <summary>Marks the namespace; nothing uses it.</summary>
	internal static class StaffResourceControlsPageControllersNamespace { }
}

namespace Welririx.Threading
{
	/// <summary>Marks the namespace; nothing uses it.</summary>
	internal static class ThreadingNamespace { }
}

namespace Welririx.UI
{
	/// <summary>Marks the namespace; nothing uses it.</summary>
	internal static class UINamespace { }
}

namespace Welririx.UI.Web.Controls.TimeViewer
{
	/// <summary>Marks the namespace; nothing uses it.</summary>
	internal static class UIWebControlsTimeViewerNamespace { }
}

namespace Welririx.UI.Web.Data
{
	/// <summary>Marks the namespace; nothing uses it.</summary>
	internal static class UIWebDataNamespace { }
}

namespace Welririx.UI.Web.Enums
{
	/// <summary>Marks the namespace; nothing uses it.</summary>
	internal static class UIWebEnumsNamespace { }
}

namespace Welririx.UI.Web.Features
{
	/// <summary>Marks the namespace; nothing uses it.</summary>
	internal static class UIWebFeaturesNamespace { }
}

namespace Welririx.UI.Web.Server
{
	/// <summary>Marks the namespace; nothing uses it.</summary>
	internal static class UIWebServerNamespace { }
}

namespace Welririx.UI.Web.State
{
	/// <summary>Marks the namespace; nothing uses it.</summary>
	internal static class UIWebStateNamespace { }
}

namespace Welririx.UI.Web.Syndicators
{
	/// <summary>Marks the namespace; nothing uses it.</summary>
	internal static class UIWebSyndicatorsNamespace { }
}

namespace Welririx.UI.Web.Syndicators.Data
{
	/// <summary>Marks the namespace; nothing uses it.</summary>
	internal static class UIWebSyndicatorsDataNamespace { }
}

namespace Welririx.UI.Web.VisualApplets
{
	/// <summary>Marks the namespace; nothing uses it.</summary>
	internal static class UIWebVisualAppletsNamespace { }
}

namespace Welririx.Web
{
	/// <summary>Marks the namespace; nothing uses it.</summary>
	internal static class WebNamespace { }
}

namespace Welririx.WorkOrder
{
	/// <summary>Marks the namespace; nothing uses it.</summary>
	internal static class WorkOrderNamespace { }
}

namespace Welririx.Workflow
{
	/// <summary>Marks the namespace; nothing uses it.</summary>
	internal static class WorkflowNamespace { }
}
