// Stands in for the maker's own libraries, which some scripts import (using) but take nothing from: BelneVia,
// BelneVia.统计, GameLib, Stores, HANUtility, ws.winx.devices. A namespace exists in C# only with a type in it,
// so each holds one empty internal placeholder type, which nothing uses.
namespace BelneVia { internal static class NamespacePlaceholder { } }
namespace BelneVia.统计 { internal static class NamespacePlaceholder { } }
namespace GameLib { internal static class NamespacePlaceholder { } }
namespace Stores { internal static class NamespacePlaceholder { } }
namespace HANUtility { internal static class NamespacePlaceholder { } }
namespace ws.winx.devices { internal static class NamespacePlaceholder { } }
