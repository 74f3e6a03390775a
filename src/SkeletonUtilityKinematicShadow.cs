/*
 * Builds a hidden physics copy of this bone hierarchy and drives the real bones from it. Start
 * clones the object and strips joints, rigidbodies and colliders from the original. It then pairs
 * each shadow bone that has a Rigidbody with the original bone of the same boneName, and removes
 * the bone components from the clone. Each FixedUpdate moves the clone's root body to the
 * original's pose and copies the paired shadow poses back onto the original.
 */
using System.Collections.Generic;
using UnityEngine;

public class SkeletonUtilityKinematicShadow : MonoBehaviour {
	public bool hideShadow = true;
	public Transform parent;

	Dictionary<Transform, Transform> shadowTable;
	GameObject shadowRoot;

	void Start () {
		// The clone includes this component. It is destroyed below, before the clone's Start
		// can run, so the clone never makes a copy of itself.
		shadowRoot = (GameObject)Instantiate(this.gameObject);
		if(hideShadow)
			shadowRoot.hideFlags = HideFlags.HideInHierarchy;

		if(parent==null)
			shadowRoot.transform.parent = this.transform.root;
		else
			shadowRoot.transform.parent = parent;

		shadowTable = new Dictionary<Transform, Transform>();
		Destroy(shadowRoot.GetComponent<SkeletonUtilityKinematicShadow>());
		
		shadowRoot.transform.position = this.transform.position;
		shadowRoot.transform.rotation = this.transform.rotation;
		// refScale is the world length of one local x unit, for example 0.5 under a 0.5 x scale.
		// The clone is reset to unit scale, so joint anchors are multiplied by refScale to keep
		// their world distances.
		Vector3 refPoint = this.transform.TransformPoint(Vector3.right);
		float refScale = Vector3.Distance(this.transform.position, refPoint);
		shadowRoot.transform.localScale = Vector3.one;

		Joint[] joints = shadowRoot.GetComponentsInChildren<Joint>();
		foreach(Joint joint in joints) {
			joint.connectedAnchor *= refScale;
		}

		// Destroy is deferred to the end of the frame, so these components still exist while the
		// loops below run.
		joints = this.GetComponentsInChildren<Joint>();
		foreach(Joint joint in joints)
			Destroy(joint);
		Rigidbody[] rigidbodys = this.GetComponentsInChildren<Rigidbody>();
		foreach(Rigidbody rigidbody in rigidbodys)
			Destroy(rigidbody);
		Collider[] colls = this.GetComponentsInChildren<Collider>();
		foreach(Collider coll in colls)
			Destroy(coll);
		SkeletonUtilityBone[] shadowBones = shadowRoot.GetComponentsInChildren<SkeletonUtilityBone>();
		SkeletonUtilityBone[] eventBones = this.GetComponentsInChildren<SkeletonUtilityBone>();
		foreach(SkeletonUtilityBone eventBone in eventBones) {
			// The root is never paired, so FixedUpdate never copies a pose onto it.
			if(eventBone.gameObject==this.gameObject)
				continue;

			for(int i=0;i<shadowBones.Length;i++){
				if(shadowBones[i].GetComponent<Rigidbody>()==null)
					continue;

				// The first match wins. Two original bones with the same boneName map to the same
				// shadow bone, and the second Add then throws ArgumentException.
				if(shadowBones[i].boneName==eventBone.boneName){
					shadowTable.Add(shadowBones[i].transform, eventBone.transform);
					break;
				}
			}
		}

		foreach(SkeletonUtilityBone shadowBone in shadowBones)
			Destroy(shadowBone);
	}

	void FixedUpdate () {
		shadowRoot.GetComponent<Rigidbody>().MovePosition(this.transform.position);
		shadowRoot.GetComponent<Rigidbody>().MoveRotation(this.transform.rotation);

		// Hack. Copy kinematic shadow pose into real object since real and kinematic cannot be in the same physics update step...
		foreach(KeyValuePair<Transform, Transform> boneEntry in shadowTable) {
			boneEntry.Value.localPosition = boneEntry.Key.localPosition;
			boneEntry.Value.localRotation = boneEntry.Key.localRotation;
		}
	}
}
