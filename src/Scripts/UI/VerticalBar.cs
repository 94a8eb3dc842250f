using UnityEngine;
using BansheeGz.BGSpline.Curve;

public class VerticalBar : MonoBehaviour
{

    // Spam de objetos naspline
    public int spacing;

    Vector3 p1;
    Vector3 p2;
    Vector3 charPos;
    float delta;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnDrawGizmos()
    {
        // inicializar o valor da posição do persona gem 
        charPos = Vector3.zero;

        // Obter o primeiro ponto na spline [0] para definir o ponto inicial da barra de ajuda
        BGCurve spline = GetComponent<BGCurve>();
        p1 = spline.Points[0].PositionWorld;

        // Teste rápido: mudar o p2, para teste, para estudo.
        p2 = p1;
        
        // Encontrar o personagem para renderizar a partir dele
        GameObject obj = GameObject.Find("Player(Clone)");
        // Caso exista dentro da hierarquia do Unity
        if (obj)
        {
            PlayerManager player = obj.GetComponent<PlayerManager>();

            // Gerar barras usando como referência a posição do personagem
            if (player.playerNumber == 1)
            {
                charPos = player.adaChar.transform.position;
            }
            else
            {
                charPos = player.natureChar.transform.position;
            }

            //  Mudar o ponto final de acordo com a posição em Y do personagem
            spline.Points[1] = new BGCurvePoint(spline, new Vector3(p1.x, charPos.y, p1.z), true);
            p2 = spline.Points[1].PositionWorld;
            // When the character is below p1, min exceeds max and Mathf.Clamp returns p1.y, so
            // delta is 0 and only the endpoint is drawn.
            p2.y = Mathf.Clamp(p2.y, p1.y, charPos.y);
        }

        // Calcula o valor de quantos helpers são preciso de acordo com o tamanho da spline e o spacing do tamanho dos mesmos
        delta = p2.y - p1.y;

        Gizmos.color = Color.yellow;
        // Steps by delta/spacing: p1.y 0, p2.y 6 and spacing 3 draw spheres at 0, 2 and 4, then
        // p2.
        for (float i = 0; i < delta; i += delta / spacing)
        {
            // Spheres below the character's height are red.
            if (p1.y + i < charPos.y)
            {
                Gizmos.color = Color.red;
            }
            else
            {
                Gizmos.color = Color.yellow;
            }

            Gizmos.DrawWireSphere(new Vector3(p1.x, p1.y + i, p1.z), .5f);
        }
        Gizmos.DrawWireSphere(p2, .5f);
    }
}
