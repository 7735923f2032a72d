// Stand-in for the JsonFx library: the game imports its namespace and uses nothing from it.
namespace JsonFx.Json { }
