using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Enemy : MonoBehaviour
{
    public Animator animator;//аниматор
    public Rigidbody2D rb2d;//Твёрдое тело
    public Transform playerPos;

    [Range(0, 20)]
    public int agroRange = 7;//Радиус видимости монстра до игрока
    public int speed = 2;//Скорость передвижения
    public int maxHealth = 100;//Максимальное значение жизни
    [Range(0, 50)]
    public float attackRange = 0.5f;//Радиус атаки монстра по игроку
    [Range(1, 100)]
    public int attackDmg = 20;//Сила атаки

    private int currentHealth;//Жизнь на данный моммент
    public Transform attackPoint;//Точка отношении монстра, при его атаке по игроку
    public PlayerManager playerManager;//Подключаем скрипт PlayerManager.cs к этому скрипту для себя

    public bool isAttacking;//Атака монстра? - переменная

    void Start()
    {
        rb2d = GetComponent<Rigidbody2D>();//Компонент твёрдого тела
        currentHealth = maxHealth;//Укащываем на то что жизнь монстра равна максимальной ее величине 
    }

    public void TakeDamage(int damage)
    {
        currentHealth -= damage;//Если монстра атакуют, то списывают количество его урона
        animator.SetTrigger("Hurt");//Запускает анимацию получения урона
        if (currentHealth <= 0)//Если жизнь монстра меньше или равна нулю, то запускается метод Die
        {
            Die();
        }
    }

    public void Die()
    {
        animator.SetBool("IsDead", true);//Запуск анимации умирания
        // Disabling stops Update, so the monster no longer chases or starts new attacks.
        this.enabled = false;//Отключает возможность делать какие либо действия
        StopAllCoroutines();//Начатая атака тоже не отнимает жизнь игрока
        // Removing the body and disabling the collider keep the corpse out of physics and out of
        // the player's OverlapCircleAll.
        Destroy(GetComponent<Rigidbody2D>());//Отключает твёрдое тело, для очистки производительности
        GetComponent<Collider2D>().enabled = false;//Отключает конструктор твёрдого тела
    }

    // Update is called once per frame
    void Update()
    {
        float distanceToPlayer = Vector2.Distance(transform.position, playerPos.position);//Расчёт растояния между игроком и монстром
        print(distanceToPlayer);//Вывод на консоль расстояния между ними для прдтверждения
        if (distanceToPlayer < agroRange)//Если растояние меньше чем радиус видимости монстра, то
        {
            // Within 1.9 units the monster stops and attacks. Between that and agroRange it walks
            // toward the player.
            if (distanceToPlayer > 1.9f)//Если расстояние больше чем 1.9, то монстр начинает преследовать игрока и поедут запущена анимация бега
            {
                ChasePlayer();
                animator.SetInteger("Movement", 2);
            }else if(distanceToPlayer <= 1.9f)//Если расстояние меньше чем 1.9, то запускается анимация стояния 
            {
                animator.SetInteger("Movement", 1);
                StartCoroutine(AttackPlayer());//И запускается анимация атаки монстра по игроку
            }
        }
        else
        {
            animator.SetInteger("Movement", 0);// иначе анимация бега не будет происходить
        }
    }

    /// <summary>
    /// This coroutine is started every frame while in range, but isAttacking makes extra starts
    /// return at once, so one hit lands per 1.225 s cycle.
    /// </summary>
    IEnumerator AttackPlayer()//Метод в сопрограмме, отвечающий за атаку монстра игрока
    {
        if (isAttacking==false)//Если атака монстра ложна, то запускаем блок кода
        {
            isAttacking = true;//Делаем атаку истиной
            animator.SetTrigger("Attack");//Запускаем анимацию атаки
            // Damage lands 0.35 s after the trigger. Because Die calls StopAllCoroutines, a hit
            // still waiting here is cancelled.
            yield return new WaitForSeconds(0.35f);//Устанавливаем задержку активации отнимания жизни игрока
            playerManager.TakeDamage(attackDmg);
            yield return new WaitForSeconds(0.875f);//Устанавливаем время полной анимации отнимания жизни игрока
            isAttacking = false;//Опять данную переменную делаем ложной
        }
    }

    private void ChasePlayer()//метод для преследования игрока монстром
    {
        if (transform.position.x < playerPos.position.x)//Если позиция монстра x меньше чем у игрока, то идем в право и меняем размер на прежний
        {
            transform.position += Vector3.right * speed * Time.deltaTime;
            // A negative x scale mirrors the sprite to face right, which is the same sign
            // convention the player uses.
            transform.localScale = new Vector3(-2f, 2f, 1f);
        }
        else//Иначе идем в лево и увеличвиваем размер в обратную сторону
        {
            transform.position += Vector3.left * speed * Time.deltaTime;
            transform.localScale = new Vector3(2f, 2f, 1f);
        }
    }

}
