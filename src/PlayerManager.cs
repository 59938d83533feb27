using System.Collections;
using UnityEngine;

public class PlayerManager : MonoBehaviour
{
    [Header("Keys")]
    public KeyCode Left = KeyCode.A;
    public KeyCode Right = KeyCode.D;
    public KeyCode Space = KeyCode.Space;
    public KeyCode Attack = KeyCode.Mouse0;//Назначение кнопок движения

    [Header("Movement Values")]
    public float jumpForce = 17.5f;
    public int speed = 5;//Движение игрока
    /// <summary>
    /// This is the seconds of combat idle after an attack. combatIdleTimer counts it down and
    /// resets it to 5.
    /// </summary>
    float timeAttack = 5;
    public int maxHealth = 100;
    public float attackRange = 0.5f;
    [Range(1, 100)]
    public int attackDmg = 20;

    //--------------------------------
    private Rigidbody2D rigidPlayer;//твёрдое тело
    private Animator animPlayer;//Аниматор
    private int movementValue;//Для выбора состояния анимации бега
    private bool isAttacking;//Атакует игрок?
    private bool attack;
    //-------------------------------
    [Header("Attack System")]
    public LayerMask enemyLayers;//Слой для врага
    public Transform attackPoint;//Точка игрока
    public int currentHealth;




    void Start()
    {
        animPlayer = GetComponent<Animator>();//Указываем аниматор 
        isAttacking = false;//Атакует игрок? Нет
        attack = false;//Так же пока игрок не ведет боевые действия, атая переменная false
        rigidPlayer = GetComponent<Rigidbody2D>();//Указываем Твёрдое тело игрока 
        currentHealth = maxHealth;//Указываем на то, что здоровье имеет максимальные показатели
    }

    // Update is called once per frame
    void Update()
    {

        // While isAttacking is true, neither movement nor a new attack runs, so each swing locks
        // the player for 0.7 s.
        if (isAttacking == false)//Если игрок не атакует
        {
            movement();//Будет происходить движение
            // This is started every frame, and it ends at once unless the attack key went down
            // this frame while grounded.
            StartCoroutine(AttackAnimation());//Так же работает атака(меняя значение для указывания аниматору делать какую то анимацию)
        }

        combatIdleTimer();//Метод для боевой анимации стояния
    }

    void movement()//Метод для перемещения игрока
    {
        if (Input.GetKey(Left))//Если нажата клавиша отвечающая за перемещение в лево
        {
            transform.localScale = new Vector3(2f, 2f, 1f);//Новые размеры игрока при перемещении в лево
            transform.position += Vector3.left * speed * Time.deltaTime;//Направление перемещения игрока умножается на скорость и на время кадра
            animPlayer.SetInteger("AnimState", 2);//Аниматор игрока получает значение переменной AnimState 2 , что запускает анимацию бехания
        }
        if (Input.GetKey(Right))//Если нажата клавиша отвечающая за перемещение в право
        {
            transform.localScale = new Vector3(-2f, 2f, 1f);//Новые размеры игрока при перемещении в право
            transform.position += Vector3.right * speed * Time.deltaTime;//Направление перемещения игрока умножается на скорость и на время кадра
            animPlayer.SetInteger("AnimState", 2);//Аниматор игрока получает значение переменной AnimState 2 , что запускает анимацию бехания
        }
        if (Input.GetKeyDown(Space) && IsGround.isGround)
        {
            // Impulse applies jumpForce at once as a velocity change divided by mass.
            rigidPlayer.AddForce(new Vector2(0f, jumpForce), ForceMode2D.Impulse);
            animPlayer.SetTrigger("Jump");
        }
        // With neither or both keys held, this overrides run state 2 with the idle value from
        // combatIdleTimer: 1 for combat, 0 for normal.
        if (!Input.GetKey(Left) && !Input.GetKey(Right) || Input.GetKey(Left) && Input.GetKey(Right))//Если не нажата клавиша отвечающая за перемещение
        {
            animPlayer.SetInteger("AnimState", movementValue);//Аниматор игрока получает значение movementValue, что запускает анимацию стояния
        }
    }

    IEnumerator AttackAnimation()//Метод атаки игрока
    {
        if (Input.GetKeyDown(Attack) && IsGround.isGround)//Если нажата клавиша атаки
        {
            isAttacking = true;//Уставливаем значение переменной атаки истинным
            animPlayer.SetTrigger("Attack");//Аниматор игрока запускает триггер атаки
            yield return new WaitForSeconds(0.35f);//Устанавливаем временную задержку
            // Hits are gathered 0.35 s after the trigger. Every collider found on enemyLayers is
            // expected to carry an Enemy component.
            Collider2D[] hitEnemies = Physics2D.OverlapCircleAll(attackPoint.position, attackRange, enemyLayers);//Массив объектов, который отвечает за обьекты с коллайдерами в указанном радиусе и слое
            foreach (Collider2D enemy in hitEnemies)// Для каждого объекта в массиве hitEnemies
            {
                enemy.GetComponent<Enemy>().TakeDamage(attackDmg);//Подключение к Enemy.cs методом TakeDamage с запущенными жизнями игрока
            }
            yield return new WaitForSeconds(0.35f);//Устанавливаем время по которой проигрывается анимация игрока атаки
            isAttacking = false;
        }

    }

    private void OnDrawGizmosSelected()//Прорисовка Гизмо для обозначения точки атаки 
    {
        if (attackPoint == null)
            return;

        Gizmos.DrawWireSphere(attackPoint.position, attackRange);
    }

    /// <summary>
    /// For 5 s after an attack, idle uses combat state 1 and speed drops to 4. A new attack inside
    /// that window does not restart the 5 s.
    /// </summary>
    void combatIdleTimer()//Метод работы таймера боевой анимации стояния
    {
        if (isAttacking == true)
        {
            attack = true;
        }
        if (attack == true)
        {
            timeAttack -= Time.deltaTime;
            movementValue = 1;
            speed = 4;
            if (timeAttack <= 0)
            {
                attack = false;
            }
        }
        else if (attack == false)
        {
            movementValue = 0;
            // speed is rewritten every frame here, so any Inspector value is replaced by 4 or 5.
            speed = 5;
            timeAttack = 5;
        }
    }
    public void TakeDamage(int damage)//Метод для отнимания жизни игрока по врагу
    {
        if (currentHealth <= 0)//Мёртвого игрока больше не ранят
            return;
        currentHealth -= damage;//Жизни игрока меняются на величину урока монстра
        animPlayer.SetTrigger("Hurt");//Запускается анимация кулдауна игрока после получения урона

        if (currentHealth <= 0)//Если жизнь равна нулю, то 
        {
            Die();//Запускается метод Die
        }
    }

    public void Die()//Метод для умирания
    {
        animPlayer.SetTrigger("Death");//Триггер запускает анимацию смерти игркоа
        // Disabling stops Update, so input, movement and new attacks all end.
        this.enabled = false;//Отключаем возрожность игрока выполнять какие либо действия 
        StopAllCoroutines();//Начатая атака тоже не наносит урон
        Destroy(GetComponent<Rigidbody2D>());//Отключаем твёрдое тело 
        GetComponent<Collider2D>().enabled = false;//Отключаем конструктор твёрдого тела
    }
}
