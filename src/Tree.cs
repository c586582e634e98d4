using UnityEngine;


public class Tree : MonoBehaviour
{
    // Use this for initialization
    private void Start()
    {
        position = gameObject.transform.position;
        tree_branch_pos_y = tree_branch.transform.position.y;
	}

    // Update is called once per frame
    private void Update()
    {
        // x and z stay at their start values; only y follows the transform, so any move along x is
        // undone every frame.
        position.y = gameObject.transform.position.y;
        transform.position = position;

		Transform_Branch();
    }


	//Move animation
	private void Transform_Branch()
	{
		//Get Distance from Tree to branch, the branch has to be in the middle
		float tmp_distance = position.y - tree_branch.transform.position.y;

		// The branch is pinned to its start height and stretched by the tree's offset: a distance
		// of 0.9 gives y scale -1.
		tree_branch.transform.localScale = new Vector3(tree_branch.transform.localScale.x, -(tmp_distance/0.9f), 0);
		tree_branch.transform.position = new Vector3(tree_branch.transform.position.x, tree_branch_pos_y, 0);

	}


    void OnMouseDrag()
    {
        // Reads touch 0, not the mouse, so dragging needs an active touch. y is then clamped to
        // between -4.5 and -2.
        Vector3 tmp_vec = Input.GetTouch(0).position;
        tmp_vec.z = 1;
        var vec = camra.ScreenToWorldPoint(tmp_vec);
        position = new Vector3(position.x, vec.y, position.z);

		//Set Limits: -2 and -4.5
		if(position.y > -2f)
		{
			position.y = -2f;
		}
		else if(position.y < -4.5f)
		{
			position.y = -4.5f;
		}

        gameObject.transform.position = position;
    }


	private Vector3 position;

    public Camera camra;

	public GameObject tree_branch;
	float tree_branch_pos_y;

}
