// The engine's part: builds in code the scene that Unity's editor would hold, then runs one frame of 1/60 s
// per line of standard input, holding the keys that the line names (A, D, Space, Mouse0), and prints the state.
using UnityEngine;

var scene = new Scene();
PlayerLoop.Send(scene.player, "OnDrawGizmosSelected");//as the editor does while the player is selected
string line;
// Stops at the end of standard input, when ReadLine gives null.
for (int frame = 1; (line = Console.ReadLine()) != null; frame++)
{
    // Key names must match KeyCode exactly or Enum.Parse throws; a blank line holds no keys.
    scene.Step(line.Split(' ', StringSplitOptions.RemoveEmptyEntries).Select(Enum.Parse<KeyCode>).ToArray());
    // After the player's death its Rigidbody2D is destroyed, so the velocity then prints as 0.
    Console.WriteLine($"frame {frame}: player x {scene.player.transform.position.x:F2} health {scene.player.currentHealth}"
        + $" jump velocity {scene.player.GetComponent<Rigidbody2D>()?.velocity.y ?? 0}"
        + $" AnimState {scene.playerAnimator.GetInteger("AnimState")} grounded {IsGround.isGround}"
        + $" | bandit x {scene.enemy.transform.position.x:F2} Movement {scene.enemy.animator.GetInteger("Movement")}"
        + $" dead {scene.enemy.animator.GetBool("IsDead")} | camera x {scene.cam.transform.position.x:F2}");
}

public class Scene//the objects and inspector wiring of the game's one scene
{
    public readonly GameObject ground;
    public readonly PlayerManager player;
    public readonly Animator playerAnimator;
    public readonly Sensor_Bandit groundSensor;
    public readonly Enemy enemy;
    public readonly CamForPlayer cam;

    public Scene()
    {
        // This must come first: each new GameObject adds itself to PlayerLoop's scene, which
        // NewScene clears.
        PlayerLoop.NewScene();
        IsGround.isGround = false;//a new game is not grounded until the sensor touches ground
        ground = new GameObject { tag = "Ground" };
        ground.transform.position = new Vector3(0, -1);
        ground.AddComponent<BoxCollider2D>().size = new Vector2(100, 1);//its top is the player's feet

        var body = new GameObject();
        body.transform.localScale = new Vector3(2, 2, 1);//facing left
        player = body.AddComponent<PlayerManager>();
        playerAnimator = body.AddComponent<Animator>();
        body.AddComponent<Rigidbody2D>();
        body.AddComponent<BoxCollider2D>();
        // Local y -0.3 times the parent's scale 2 gives y -0.6, so the sensor spans -0.65 to
        // -0.55: inside the ground's box but not the player's.
        GameObject feet = Child(body, new Vector3(0, -0.3f));//just below the player's box
        var sensorBox = feet.AddComponent<BoxCollider2D>();
        sensorBox.size = new Vector2(0.5f, 0.1f);
        sensorBox.isTrigger = true;
        feet.AddComponent<IsGround>().anim = playerAnimator;
        groundSensor = feet.AddComponent<Sensor_Bandit>();
        // Local x -0.5 scaled by 2 puts the attack point at x -1.
        player.attackPoint = Child(body, new Vector3(-0.5f, 0)).transform;//in front of the player

        var bandit = new GameObject { layer = 8 };
        bandit.transform.position = new Vector3(5, 0);
        bandit.transform.localScale = new Vector3(2, 2, 1);
        enemy = bandit.AddComponent<Enemy>();
        enemy.animator = bandit.AddComponent<Animator>();
        enemy.playerPos = body.transform;
        enemy.playerManager = player;
        bandit.AddComponent<Rigidbody2D>();
        bandit.AddComponent<BoxCollider2D>();
        // 1 << 8 is 256, so the player's hits find only the bandit's layer.
        player.enemyLayers = 1 << bandit.layer;

        cam = new GameObject().AddComponent<CamForPlayer>();
        cam.transform.position = new Vector3(0, 1, -10);
        cam.target = body.transform;
        cam.offset = new Vector3(0, 1, -10);
        cam.smoothFactor = 5;
    }

    public void Step(params KeyCode[] keys)//one frame of 1/60 s holding these keys
    {
        Input.SetKeys(keys);
        PlayerLoop.Step(1 / 60f);
    }

    private static GameObject Child(GameObject parent, Vector3 localPosition)
    {
        var child = new GameObject();
        child.transform.parent = parent.transform;
        child.transform.localPosition = localPosition;
        return child;
    }
}
