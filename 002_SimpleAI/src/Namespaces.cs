// Namespaces the networking scripts import; no type of theirs is used.
namespace LegendaryMath
{
}

namespace Tools
{
}
