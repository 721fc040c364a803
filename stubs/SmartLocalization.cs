// Stand-in for the SmartLocalization package: no line uses its members, only the namespace is needed.
namespace SmartLocalization
{
}
