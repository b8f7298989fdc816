// Game namespace missing from the first commit: SlotSystem imports `Constant` and uses none of its names.
namespace Constant
{
}
