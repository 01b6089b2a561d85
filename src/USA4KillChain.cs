/*
 * When a torpedo enters this trigger, releases the big mine once: keeps only its first material,
 * detonates the torpedo, stops the mine's own animation and lifts it every frame, and when the
 * mine signals destruction, explodes it and has the mission logic kill the destroyer.
 */
using UnityEngine;

public class USA4KillChain : MonoBehaviour {

    public USA4Logic logic;
    public MineController BigMine;

    private bool letOut = false;
    public float Speed = 10.0f;

    void OnTriggerEnter( Collider other )
    {
        // Only the first torpedo is handled; later ones are ignored.
        if ( letOut )
            return;
        if (other.CompareTag( GameTags.Torpedo ) )
        {
            letOut = true;
            var renderers = BigMine.transform.FindChild( "mine" ).transform.gameObject.renderer.materials;
            // No mine we only torpedo (remove old eplosion),
            var newMat = new Material[] { renderers[0] };
            BigMine.transform.FindChild( "mine" ).transform.gameObject.renderer.materials = newMat;

            other.GetComponent<Torpedo>().ExplodeForce();

            /// Now animate Mine
            BigMine.IsMoveAnim = false;
            BigMine.DestroyMine += destroyMine;
        }
    }

    void Update()
    {
        if ( BigMine != null && letOut )
        {
            Vector3 pos = BigMine.transform.parent.gameObject.transform.position;
            // The rise is scaled by frame time, so at Speed 10 and 0.02 s per frame the parent
            // climbs 0.2 units.
            pos.y += Speed * Time.deltaTime;
            BigMine.transform.parent.gameObject.transform.position = pos;
        }
    }

    void destroyMine()
    {
        BigMine.ExplodeForce();
        logic.KillDestroyerByMine();
    }
}
