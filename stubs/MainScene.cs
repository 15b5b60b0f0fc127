// Stand-in for the Unity main scene: creates what the scene holds, with blank placeholders for the art,
// then starts the game. The host runs the frames (UnityEngine.Player).
using UnityEngine;

public static class MainScene
{
    public static void Load(string persistentDataPath)
    {
        Player.Reset();
        Application.persistentDataPath = persistentDataPath;
        new GameObject("GL_Game").AddComponent<GL_Game>();

        GameObject ball = new GameObject("Character");
        ball.AddComponent<Rigidbody>();
        ball.AddComponent<SphereCollider>();
        GL_Character character = ball.AddComponent<GL_Character>();
        character._spawnPoint = new Vector3(0, 0.5f, -5f);
        ball.transform.position = character._spawnPoint;
        character._followObject = Child("FollowPoint", ball).transform;
        character._trailingEffect = Child("Trail", ball);
        GameObject debris = Child("Debris", ball);
        debris.AddComponent<Rigidbody>();
        character._debris = debris.AddComponent<GL_CharacterDebris>();
        debris.SetActive(false);
        character._falseBody = Child("FalseBody", ball).AddComponent<Rigidbody>();
        character._forceCurve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(5, 5));
        character._speedCurve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(2, 2));

        new GameObject("Main Camera").AddComponent<GL_Camera>()._spawnPoint = new Vector3(0, 12f, -12f);

        GL_SkinUnlock skins = new GameObject("GL_SkinUnlock").AddComponent<GL_SkinUnlock>();
        for (int i = 0; i < 2; i++)
        {
            // A skin prefab is an asset, not an object of the scene.
            GameObject prefab = new GameObject("Skin" + i);
            prefab.SetActive(false);
            skins._skinList.Add(new SSkinInfo { _modelPrefab = prefab.AddComponent<GL_CharacterModel>(), _material = new Material("Skin" + i) });
        }

        // Start is called here by hand: unlike Unity, this stub's player loop calls only
        // FixedUpdate and Update, never Start.
        GL_Game._instance.Start();
    }

    private static GameObject Child(string name, GameObject parent)
    {
        GameObject child = new GameObject(name);
        GL_Tools.TransformMakeZero(child.transform, parent.transform);
        return child;
    }
}
