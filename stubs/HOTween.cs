// Stand-in for the HOTween tweening library: the scripts only name its namespace.
namespace Holoville.HOTween { }
