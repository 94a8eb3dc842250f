using UnityEngine;

/// <summary>
/// Sets the rigidbody velocity so it flies a ballistic arc at LaunchAngle onto the target. K
/// launches and L resets.
/// </summary>
public class Launcher : MonoBehaviour
{
    GameObject target;

    [SerializeField]Transform TargetObjectTF = null; // Traz o transform do player
    /// <summary>
    /// The range keeps tan(angle) finite and positive.
    /// </summary>
    [Range(20.0f, 75.0f)] public float LaunchAngle; // Altura da bola lancada
    bool bTouchingGround;
    Rigidbody rigid; // Sistema de fisicas
    Vector3 initialPosition; // Posicao e rotação da esfera no ambiente
    Quaternion initialRotation;

    void Start()
    {
        rigid = GetComponent<Rigidbody>(); // Variavel que esta acessando o sistema de fisica para ser utilizado
        bTouchingGround = true; // Informa que esta esfera esta tocando no chao
        initialPosition = transform.position;  //Posicao inicial e a posicao atual
        initialRotation = transform.rotation;
    }

    void ResetToInitialState()
    {
        rigid.velocity = Vector3.zero; // zera a velocidade atual
        transform.SetPositionAndRotation(initialPosition, initialRotation); // coloca na posicao inicial
        bTouchingGround = true;
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.K)) // Se o usuario apertar a tecla K
        {
            if (TargetObjectTF != null) // Se o player/alvo nao e nulo
            {
                Launch(); // Executa o metodo lancar
            }
            else
            {
                // The first K press only looks up the target; a later press launches. This needs
                // an object tagged Player, otherwise target is null and the next line throws.
                FindTarget();
            }
        }
        if (Input.GetKeyDown(KeyCode.L)) // Se o usuario apertar a tecla L 
        {
            ResetToInitialState();
        }
        // While airborne, the object turns to face along its velocity.
        if (!bTouchingGround && TargetObjectTF)
        {
            transform.rotation = Quaternion.LookRotation(rigid.velocity) * initialRotation; // transformando a pocosao da esfera
        }
    }

    void Launch()
    {

        // Em home to target... são os vetores de altura (y) --> O Y é a altura
        Vector3 homeToTarget = new Vector3(transform.position.x, 0.0f, transform.position.z); // Home to target vector
        // Both points are flattened to y = 0, so TargetDistance is horizontal only. Height is
        // handled through HeightDifference.
        Vector3 targetToHome = new Vector3(TargetObjectTF.position.x, 0.0f, TargetObjectTF.position.z); // Target to home vector

        // Faz a rotação em relacao a este objeto ao obj alvo, na direção desejada, ou seja, o player
        transform.LookAt(targetToHome);

        // Calculos de distancia
        float TargetDistance = Vector3.Distance(homeToTarget, targetToHome); // Distancia entre o alvo o jogador
        float gravity = Physics.gravity.y; // Gravidade é para baixo, logo proporciona ser negativo 
        // Example: 45 degrees gives tan = 1.
        float TangentAngle = Mathf.Tan(LaunchAngle * Mathf.Deg2Rad);

        // Definir a velocidade inicial da esfera e que ela vai atingir o jogador
        float HeightDifference = TargetObjectTF.position.y - transform.position.y; // Vai calcular a altura
        // From h = d·tanθ + g·d²/(2v²), where v is the forward speed. Example: d = 10, h = 0, θ =
        // 45, g = -9.81 gives v² = 49.05 and v ≈ 7.0.
        float initialVelocity = Mathf.Sqrt((gravity * TargetDistance * TargetDistance) / (2 * (HeightDifference - TargetDistance * TangentAngle))); // Velocidade inicial da esfera
        // The square root is of a negative number when h ≥ d·tanθ. In that case nothing is
        // launched.
        if (float.IsNaN(initialVelocity)) return; // Alvo alto demais para este angulo

        // The vertical part is v·tanθ, so the launch direction matches LaunchAngle.
        float velocityY = TangentAngle * initialVelocity; // Velocidade da esfera em y


        // Local z is forward after LookAt, so TransformDirection must run after it.
        Vector3 localVelocity = new Vector3(0.0f, velocityY, initialVelocity); // velocidade na direção local 
        Vector3 globalVelocity = transform.TransformDirection(localVelocity); // velocidade na direção global

        // Replaces any existing velocity.
        rigid.velocity = globalVelocity; // colocando direção global na esfera

    }

    void Launch(Transform TargetObjectTF, float LaunchAngle)
    {
        // Não é usado, mas e uma mudança
        Vector3 homeToTarget = new Vector3(transform.position.x, 0.0f, transform.position.z);
        Vector3 targetToHome = new Vector3(TargetObjectTF.position.x, 0.0f, TargetObjectTF.position.z);

        transform.LookAt(targetToHome);

        float TargetDistance = Vector3.Distance(homeToTarget, targetToHome);
        float gravity = Physics.gravity.y;
        float TangentAngle = Mathf.Tan(LaunchAngle * Mathf.Deg2Rad);

        float HeightDifference = TargetObjectTF.position.y - transform.position.y;
        float initialVelocity = Mathf.Sqrt((gravity * TargetDistance * TargetDistance) / (2 * (HeightDifference - TargetDistance * TangentAngle)));
        if (float.IsNaN(initialVelocity)) return;

        float velocityY = TangentAngle * initialVelocity;


        Vector3 localVelocity = new Vector3(0.0f, velocityY, initialVelocity);
        Vector3 globalVelocity = transform.TransformDirection(localVelocity);

        rigid.velocity = globalVelocity;
    }


    void FindTarget() 
    {
        target = GameObject.FindGameObjectWithTag("Player"); // Busca o gameObject que tenha a tag "Player"
        TargetObjectTF = target.GetComponent<Transform>(); // Busca o transform do player
    }

    /// <summary>
    /// Contact with anything counts as ground.
    /// </summary>
    void OnCollisionEnter()
    {
        bTouchingGround = true;

    }
    void OnCollisionExit()
    {
        bTouchingGround = false;     
    }
}
