// Stand-in for the engine's store package (UnityEngine.Purchasing): nothing in the game calls into
// it, so it holds only a type for the using.
namespace UnityEngine.Purchasing {
	public interface IStoreListener { }
}
