using UnityEngine;

/// <summary>
/// Needs six children in this order: horizontal frame, horizontal bar, vertical frame, vertical
/// bar, horizontal text canvas, vertical text canvas.
/// </summary>
public class CoordBar : MonoBehaviour {

    SpriteRenderer HBarFrame;
    SpriteRenderer HBar;
    SpriteRenderer VBarFrame;
    SpriteRenderer VBar;
    Transform HCanvas;
    Transform VCanvas;

    PlayerManager player; // Player
    float HBarSize;
    float VBarSize;

    public float sizeHorizontal = 128;
    public float sizeVertical = 128;

    // Setup
	void Start () {

        // Movimento horizontal 
        // Referencia o controlador das barras horizontais
        HBarFrame = transform.GetChild(0).GetComponent<SpriteRenderer>();
        // ajusta o tamanho da foto do controlador
        HBarFrame.size = new Vector3(sizeHorizontal, HBarFrame.size.y);
        // Referencia a barra horizontal do personagem
        HBar = transform.GetChild(1).GetComponent<SpriteRenderer>();
        // ajusta o tamanho da foto do personagem
        HBar.size = new Vector3(sizeHorizontal / 2, HBar.size.y);


        // Movimento vertical
        // Referencia o controlador das barras verticais
        VBarFrame = transform.GetChild(2).GetComponent<SpriteRenderer>();
        // ajusta o tamanho da foto do controlador
        VBarFrame.size = new Vector3(sizeVertical, VBarFrame.size.y);

        // Referencia a barra vertical do personagem
        VBar = transform.GetChild(3).GetComponent<SpriteRenderer>();
        // ajusta o tamanho da foto do personagem
        VBar.size = new Vector3(sizeVertical / 2, VBar.size.y);


        HCanvas = transform.GetChild(4);
        VCanvas = transform.GetChild(5);
    }
	
	// Update the coordenades
	void Update () {

        // Geração de coordenadas
        Vector3 pos = Vector3.zero;
        // Pegar as informações do personagem ativado
        if (!player)
        {
            // encontra o personagem ativo 
            GameObject obj = GameObject.Find("Player(Clone)");
            // revalida se ele foi achado, 
            if (obj)
            {
                // On the frame the player is found, pos stays zero, so the bars are computed from
                // the origin.
                player = obj.GetComponent<PlayerManager>();
            }
        }
        else
        if (player.charActive == 0) // verifica qual dos personagens está ativo 
        {
            pos = player.adaChar.transform.position;// atribui o valor da posição da ada
        }
        else
        {
            pos = player.natureChar.transform.position; // atribui o valor da posição do nature
        }


        // Horizontal 
        // Altera a imagem de posição com base na posição inicial do controlador da barra em relação ao personagem 
        HBarSize = pos.x - this.transform.position.x; // calcula o mouse é pelo valor da posição atual - valor da posição inicial do controlador;
        // 0.2 world units per bar unit: 5 units right of this transform gives size 25. Left of it
        // gives 0, and the maximum is sizeHorizontal (25.6 world units at 128).
        HBarSize = Mathf.Clamp(HBarSize / .2f, 0, sizeHorizontal); // Limitando o movimento das barras 
        HBar.size = new Vector2(HBarSize, HBar.size.y); // atribuindo o valor relativo de em relação ao player a barra do personagem


        // Vertial 
        // Altera foto da barra
        VBarSize = Mathf.Abs(transform.position.y - pos.y); // Calcula posição pelo valor absoluto do controlador - posição do player
        // Clamped in world units (128 × 0.2 = 25.6), then divided by 0.2 to get bar units: 3 units
        // away gives 3 here and a bar size of 15.
        VBarSize = Mathf.Clamp(VBarSize, 0, sizeVertical * .2f); // Limitar o valor dos offsets do controlador em baixo em alto, impedindo de fugir da barra    
        VBar.size = new Vector2(VBarSize / .2f, VBar.size.y); // atribuindo o valor relativo no tamanho da barra


        // Cria um valor para o x atual da barra vertical
        float VBarPos = VBar.transform.position.x;
        // mantém a barra vertical no x dela
        VBar.transform.position = new Vector3(VBarPos, VBar.transform.position.y, VBar.transform.position.z);

        // Atualiza os textos com o point do personagem na altura do mouse em relação ao personagem
        // Cria um valor para a posição da barra do eixo x do player
        float HBarPos = Mathf.Clamp(pos.x, transform.position.x, transform.position.x + (sizeHorizontal * .2f));
        // limita o texto horizontal entre o início e o fim da barra, proibindo ele de mover para além do controlador 
        HCanvas.position = new Vector3(HBarPos, HCanvas.position.y, HCanvas.position.z);
        // posiciona o texto vertical na altura da barra vertical
        VCanvas.position = new Vector3(VBarPos-.5f, transform.position.y + VBarSize, VCanvas.position.z);



        // Update the tiny bars
        VBarFrame.transform.position = VBar.transform.position;
        // The frame copies the bar every frame, overriding the sizeVertical set in Start.
        VBarFrame.size = VBar.size;

        // Update the numbers
        UpdateText();
    }
    
    // Atualiza os textos
    void UpdateText()
    {
        // pegar nos textos do objeto por filho 
        UnityEngine.UI.Text texto = HCanvas.GetChild(0).GetComponent<UnityEngine.UI.Text>();
        // altera o valor do texto de acordo com o valor do size 
        texto.text = ((int)HBarSize).ToString();
        // referenciar o canvas filho do controlador vertical
        texto = VCanvas.GetChild(0).GetComponent<UnityEngine.UI.Text>();
        // atribuir o texto com o valor do size 
        texto.text = ((int)VBarSize).ToString();
    }

    // Desenha auxiliares para identificar a posição máxima onde o texto não pode sair da barra
    void OnDrawGizmos()
    {
        Gizmos.color = Color.yellow;
        // Cria uma esfera passando o minimo X e Y posição de base da barra.
        Gizmos.DrawWireSphere(transform.position, .5f);
        // Cria uma esfera passando o máximo X e Y posição máxima que barra pode chegar.
        Gizmos.DrawWireSphere(transform.position + new Vector3(sizeHorizontal * .2f, 0, 0), .5f);
    }
}
