using UnityEngine;

public class CannonPuzzle : InteractiveObject
{
    [SerializeField]
    private Transform Cannon;

    //Ângulo que tá sendo visualmente exibido
    public float currentAngle;

    //Angulo que o canhão vai assumir
    public float newAngle;

    //Ângulo mínimo que ele pode assumir.
    public float minAngle;

    public bool changeAngle = true;

    //O ângulo máximo que o canhão pode assumir
    public float maxAngle = 45;

    //O valor de variação do ângulo toda vez que den Interact
    public float dtAngle = 5;

    void Start()
    {
        changeAngle = true;
    }

    void Update()
    {
        //Variando de forma suavizada o ângulo exibido
        currentAngle = Mathf.Lerp(currentAngle, newAngle, 0.1f);
        //Pegando a rotação atual sendo exibida na cena
        Vector3 r = Cannon.rotation.eulerAngles;
        //Colocando a rotação e restringindo entre o ângulo permitido, que vai de minAngle e maxAngle
        r.z = Mathf.Clamp(currentAngle, minAngle, maxAngle);
        //Aplicando a rotação na cena
        Cannon.rotation = Quaternion.Euler(r);
    }

    //O que ele faz quando interage com ele
    public override void Interact(int x)
    {
        Rotate();
    }

    //Função que faz a variação do ângulo, entre o ângulo mínimo e máximo
    void Rotate()
    {
        // The step flips sign at either limit, so repeated interactions sweep back and forth. With
        // min 0, max 45 and step 5: 5, 10 … 45, 40 … 0, 5.
        if (newAngle <= minAngle && dtAngle < 0)
        {
            dtAngle *= -1;
        }
        else if (newAngle >= maxAngle && dtAngle > 0)
        {
            dtAngle *= -1;
        }
            newAngle += dtAngle;
    }
}
