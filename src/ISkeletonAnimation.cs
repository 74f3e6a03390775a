/*
 * A contract with three bone update events, a LateUpdate entry point and a read-only
 * Spine.Skeleton.
 */
using UnityEngine;

public interface ISkeletonAnimation {
	event UpdateBonesDelegate UpdateLocal;
	event UpdateBonesDelegate UpdateWorld;
	event UpdateBonesDelegate UpdateComplete;

	void LateUpdate();
	Spine.Skeleton Skeleton { get; }
}
