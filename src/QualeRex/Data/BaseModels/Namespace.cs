// Several data model files import this namespace but use nothing from it; the declaration
// lets those using directives resolve.
namespace QualeRex.Data.BaseModels
{
}
