using UnityEngine;
using BansheeGz.BGSpline.Curve;
// Classe utilizada para criar as barras de ajuda visual under development
public class HorizontalBar : MonoBehaviour {

    // Spm de objetos por barra
    public int spacing;

    Vector3 p1;
    Vector3 p2;
    Vector3 charPos;
    float delta;

    // Setup 
    void Start ()
    {
	
	}
	
    // Cada passo
	void Update () {
	
	}

    // Método utilizado para gerar as barras na tela (game e scene)
    void OnDrawGizmos()
    {
        // inicializar o valor da posição do personagem 
        charPos = Vector3.zero;

        // Obter o primeiro ponto na spline [0] para definir o ponto inicial da barra de ajuda
        BGCurve spline = GetComponent<BGCurve>();
        // Needs a BGCurve with at least two points; only the x range between them is used.
        p1 = spline.Points[0].PositionWorld;

        // Obter o segundo ponto na spline [1] para definir o ponto final da barra de ajuda
        p2 = spline.Points[1].PositionWorld;
        
        // Encontrar o personagem para renderizar a partir dele
        GameObject obj = GameObject.Find("Player(Clone)");
        // Caso exista dentro da hierarquia do Unity
        if (obj)
        {
            PlayerManager player = obj.GetComponent<PlayerManager>();

            // Gerar barras usando como referência a posição do player
            if (player.playerNumber == 1)
            {
                // obter posição do personagem 1
                charPos = player.adaChar.transform.position;
            }
            else
            {
                // obter posição do personagem 2
                charPos = player.natureChar.transform.position;
            }
            // Teste para verificar seu valor 
            Debug.Log(charPos);
        }

        // Calcula o valor de quantos helpers são preciso de acordo com o tamanho da spline e o spacing do tamanho dos mesmos
        delta = p2.x - p1.x;

        Gizmos.color = Color.yellow;
        // Steps by delta/spacing: delta 10 and spacing 5 draw spheres at 0, 2, 4, 6 and 8, then
        // p2. Float rounding can add or drop one step. If delta is 0 or less, no loop spheres are
        // drawn.
        for (float i = 0; i < delta; i += delta / spacing)
        {
            // Spheres left of the character are red; with no player, charPos stays zero.
            if (p1.x +i < charPos.x)
            {
                Gizmos.color = Color.red;
            }
            else
            {
                Gizmos.color = Color.yellow;
            }

            Gizmos.DrawWireSphere(new Vector3(p1.x+i, p1.y, p1.z), .5f);
        }
        // The endpoint takes the last loop color, or yellow if the loop did not run.
        Gizmos.DrawWireSphere(p2, .5f);
    }
}
