/*
 * Saves and restores a scene's object state in a binary file named after the scene under
 * persistentDataPath. SaveTheState records the parent links of arrayOfAllObjects by list index,
 * plus the position, sorting, drag and active flags of each interactable, the generator counters
 * and the camera's X. When the file exists, Start runs LoadTheState, which waits one second,
 * rebuilds the hierarchy first and then reapplies the rest; sorting is set one second after that.
 * Both methods rely on the serialized lists keeping the same order and length between save and
 * load.
 */
using UnityEngine;
using System.Collections;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using DG.Tweening;

public class StateSaverAndLoader : MonoBehaviour {
	public static StateSaverAndLoader instance;
	public Interactable[] arrayOfObjectStateToSave;
	[Space(10)]
	public ObjectGenerator[] arrayOfGeneratorsObjects = new ObjectGenerator[0];
	// Saving Name of File
	string savingFileName;
	// Return the path for saving the game dataa
	string pathName;
	// This consist all the objects, which can be interact
	public List<Transform> arrayOfAllObjects;
	Camera myCamera;

	// Only the types of the level data may be read back from the save file
	sealed class LevelDataBinder : SerializationBinder {
		static readonly System.Type[] allowedTypes = {
			typeof(MyLevelData), typeof(serializationInfo), typeof(serializationInfo[]),
			typeof(float[]), typeof(int[]), typeof(string[]), typeof(bool[])
		};

		/// <summary>
		/// Types are matched on their full name only, ignoring the assembly name. Any other type
		/// throws SerializationException, which ends LoadTheState before any state is applied.
		/// </summary>
		public override System.Type BindToType (string assemblyName, string typeName) {
			foreach (System.Type allowed in allowedTypes) {
				if (allowed.FullName == typeName) {
					return allowed;
				}
			}
			throw new SerializationException ("Unexpected type in save data: " + typeName);
		}
	}

	void Awake(){
		// The last instance to wake becomes the shared one.
		instance = this;
	}

	void Start () {
		myCamera = Camera.main;
		savingFileName = SceneManager.GetActiveScene ().name;
		pathName = Path.Combine (Application.persistentDataPath, savingFileName + ".dat");
		Debug.Log ("Saving Path Name = " + pathName);
		//if date is stored, load it
		if (File.Exists (pathName)) {
			StartCoroutine (LoadTheState ());
		}
	}

	//Saving the state of the object
	public void SaveTheState () {
		Debug.Log ("State is Saving,...");
		MyLevelData data = new MyLevelData (arrayOfObjectStateToSave.Length,arrayOfAllObjects.Count,arrayOfGeneratorsObjects.Length);
		// The panel is closed and every LockerObject is locked before anything is recorded, so the
		// snapshot holds their state after that step.
		CharacterBarController.instance.ClosePanel ();

		// For Locker objects
		LockerObject[] tempArrayOfLockerObjects = FindObjectsOfType<LockerObject> ();
		for (int i = 0; i < tempArrayOfLockerObjects.Length; i++) {
			tempArrayOfLockerObjects [i].LockObjects ();
		}

		//Storing Parent-Child info in the Structure
		int length = arrayOfAllObjects.Count;
		for (int i = 0; i < length; i++) {
			// IndexOf gives -1 both for a root object and for a parent that is not in
			// arrayOfAllObjects, and loading unparents the object in either case. childIndex is
			// the object's own index, which equals i unless the transform appears in the list
			// twice.
			serializationInfo temp = new serializationInfo {
				parentIndex = (arrayOfAllObjects [i].parent != null) ? arrayOfAllObjects.IndexOf (arrayOfAllObjects [i].parent) : -1,
				childIndex = arrayOfAllObjects.IndexOf (arrayOfAllObjects [i])
			};
			data.arrayOfStructure [i] = temp;
		}

		//Storing Interactable Objects Info
		length = arrayOfObjectStateToSave.Length;
		for (int i = 0; i < length; i++) {
			data.arrayOfPositionsX[i] = arrayOfObjectStateToSave[i].transform.localPosition.x;
			data.arrayOfPositionsY[i] = arrayOfObjectStateToSave[i].transform.localPosition.y;
			data.arrayOfPositionsZ[i] = arrayOfObjectStateToSave[i].transform.localPosition.z;
			data.arrayOfBaseSortingOrder[i] = arrayOfObjectStateToSave[i].GetLowesetSortingOrder();
			// The layer comes from the first SpriteRenderer among the children, inactive ones
			// included, or else from the first SpriteMeshInstance.
			data.arrayOfSortingLayerName[i] = (arrayOfObjectStateToSave[i].GetComponentInChildren<SpriteRenderer>(true))?arrayOfObjectStateToSave[i].GetComponentInChildren<SpriteRenderer>(true).sortingLayerName:arrayOfObjectStateToSave[i].GetComponentInChildren<Anima2D.SpriteMeshInstance>(true).sortingLayerName;
			data.arrayOfIsAllowToDrag[i] = arrayOfObjectStateToSave[i].isAllowToDrag;
			data.arrayOfActiveStatus[i] = arrayOfObjectStateToSave[i].gameObject.activeSelf;
		}

		// For Generators Objects
		for (int i = 0; i < arrayOfGeneratorsObjects.Length; i++) {
			data.arrayOfGeneratorObjectUsed [i] = arrayOfGeneratorsObjects [i].currentIndexToActive;
		}

		//For CameraController
		data.CameraX = myCamera.transform.position.x;

		BinaryFormatter bf = new BinaryFormatter ();
		// File.Create overwrites any earlier save for this scene.
		FileStream fs = File.Create (pathName);
		bf.Serialize (fs, data);
		fs.Close ();
	}

	//Load the state of the necessary objects
	IEnumerator LoadTheState () {
		Debug.Log ("State is Loading,...");
		yield return new WaitForSeconds(1f);
		if (File.Exists (pathName)) {
			BinaryFormatter bf = new BinaryFormatter ();
			bf.Binder = new LevelDataBinder ();
			using FileStream fs = File.Open (pathName, FileMode.Open);
			MyLevelData data = (MyLevelData)bf.Deserialize (fs);
			fs.Close ();

			//For Parent-Child
			int length = data.arrayOfStructure.Length;
			for (int i = 0; i < length; i++) {
				// Parents are applied in list order before positions, because the positions were
				// stored as local coordinates under these parents.
				if (data.arrayOfStructure [i].parentIndex == -1) {
					arrayOfAllObjects [data.arrayOfStructure [i].childIndex].parent = null;
				} else {
					Transform tempParent = arrayOfAllObjects [data.arrayOfStructure [i].parentIndex];
					arrayOfAllObjects [data.arrayOfStructure [i].childIndex].SetParent (tempParent);
				}
			}

			//For Camera
			Vector3 tpCam = Vector3.zero;
			tpCam.x = data.CameraX;
			tpCam.y = myCamera.transform.position.y;
			tpCam.z = myCamera.transform.position.z;
			myCamera.transform.position = tpCam;

			// For Generators Objects
			for (int i = 0; i < arrayOfGeneratorsObjects.Length; i++) {
				arrayOfGeneratorsObjects [i].currentIndexToActive = data.arrayOfGeneratorObjectUsed [i];
			}

			// For 12-13 Objects that can be placed at end or mid
			length = arrayOfObjectStateToSave.Length;
			for (int i = 0; i < length; i++) {
				Vector3 tp = Vector3.zero;
				tp.x = data.arrayOfPositionsX[i];
				tp.y = data.arrayOfPositionsY[i];
				// The saved Z is not used here; every object is placed at local z 0.
				tp.z = 0;
				arrayOfObjectStateToSave[i].transform.localPosition = tp;
			}
			for (int i = 0; i < length; i++) {
				arrayOfObjectStateToSave [i].isAllowToDrag = data.arrayOfIsAllowToDrag [i];
				arrayOfObjectStateToSave [i].gameObject.SetActive (data.arrayOfActiveStatus [i]);
				// Tweens on the transform are paused and its scale is reset to originalScale
				// before draggable objects are passed to InteractedWith.
				arrayOfObjectStateToSave [i].transform.DOPause ();
				arrayOfObjectStateToSave [i].transform.localScale = arrayOfObjectStateToSave [i].originalScale;
				if (arrayOfObjectStateToSave [i].isAllowToDrag) {
					arrayOfObjectStateToSave [i].InteractedWith ();
				}
				// Each object gets its own ChangeSortingOrder coroutine, so all the sorting
				// changes land about one second after this loop.
				StartCoroutine (ChangeSortingOrder (arrayOfObjectStateToSave [i],data.arrayOfBaseSortingOrder[i],data.arrayOfSortingLayerName[i]));
			}
		}
	}
	/// <summary>
	/// Applies order sortingOrder+1 on layer sortingLayerName after a further second. Example: a
	/// saved lowest order of 4 gives 5.
	/// </summary>
	IEnumerator ChangeSortingOrder(Interactable item,int sortingOrder,string sortingLayerName){
		yield return new WaitForSeconds (1f);
		item.ChangeMySortingOrderAccordingToPlace(sortingOrder+1,sortingLayerName);
	}
}
